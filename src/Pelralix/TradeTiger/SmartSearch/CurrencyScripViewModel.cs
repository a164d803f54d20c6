/*
 * Builds the currency scrip panel of smart search from the parsed search input. UpdateResult
 * resets all state and, depending on the first requested module and the parsed scrips, calls
 * FindResult, which queries one or both scrip masters, narrows the matches with Sort and passes
 * them to AddSearchResult. AddSearchResult adds rows, caps them at four unless "more" mode is on,
 * pairs each row with the same-named scrip on the other exchange, and stores that row's market
 * watch items in a dictionary keyed by the row's ScripCode. A 500 ms timer calls UpdateUI, which
 * sends either the first Result.Count entries or the scrolled-in range to SSUtility.RefreshUI,
 * while OnTickReceived writes incoming prices into the matching rows. The dictionary is shared
 * with the timer thread, and every change to it and every read of it in UpdateUI happens under a
 * lock on it.
 */
namespace Pelralix.TradeTiger.SmartSearch
{
    using System;
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Global;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Reflection;
    using System.Threading;
    using System.Windows;
    using GalaSoft.MvvmLight.Command;

    internal class CurrencyScripViewModel : INotifyPropertyChanged, IModule
    {
        /// <summary>
        /// Backing field for ScrollChanged, created once in the constructor and bound to
        /// OnScrollChanged.
        /// </summary>
        private RelayCommand<Microsoft.Expression.Interactivity.Core.ScrollChangedEventArgs> m_Scroll;

        /// <summary>
        /// First row index of the visible range. OnScrollChanged sets it, UpdateResult resets it to
        /// 0, and UpdateUI reads it only while IsMoreClick is true.
        /// </summary>
        private int topvisiblerecord;
        /// <summary>
        /// Exclusive end of the visible range. While both bounds are 0, UpdateUI in "more" mode
        /// gathers nothing, so no refresh is sent until the first scroll event arrives.
        /// </summary>
        private int bottomVisiblerecord;
        /// <summary>
        /// Calls UpdateUI on a thread-pool thread every 500 ms for as long as the view model lives.
        /// </summary>
        private Timer timerRef;
        /// <summary>
        /// Maps a row's ScripCode to that row's items: first the item for the row's own exchange,
        /// then, when one was found, the item for the other exchange. UpdateUI reads it by position
        /// with ElementAt, treating the i-th entry as the i-th row.
        /// </summary>
        private Dictionary<string, List<MarketWatchItem>> marketWtachItem;
        /// <summary>
        /// Filled by AddTempMarketWatchItem during a search and rebuilt by GetDefaultScripModel,
        /// which returns this same list instance to its caller.
        /// </summary>
        private List<MarketWatchItem> tempMkt;

        /// <summary>
        /// Gets or sets Scroll
        /// </summary>
        public RelayCommand<Microsoft.Expression.Interactivity.Core.ScrollChangedEventArgs> ScrollChanged
        {
            get { return m_Scroll; }
            set { m_Scroll = value; }
        }

        public CurrencyScripViewModel()
        {
            // The collection is created once and only cleared afterwards, so bindings to Result
            // keep the same instance.
            this.result = new ObservableCollection<ISearchResult>();
            this.marketWtachItem = new Dictionary<string, List<MarketWatchItem>>();
            this.tempMkt = new List<MarketWatchItem>();
            this.ScrollChanged = new RelayCommand<Microsoft.Expression.Interactivity.Core.ScrollChangedEventArgs>(OnScrollChanged);

            // UpdateUI runs on the timer's thread-pool thread, not on the UI thread.
            TimerCallback tm = UpdateUI;

            //timer object - this timer object will kick off the threadStart after a 0 second delay
            this.timerRef = new Timer(tm, null, 0, 500);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public string Header
        {
            get { return SSResource.CurrScrip; }
        }

        public SS_Modules ModuleName
        {
            get
            {
                return SS_Modules.CURRSCRIP;
            }
        }

        public int Priority
        {
            get
            {
                return 1;
            }
        }

        private ObservableCollection<ISearchResult> result;
        public ObservableCollection<ISearchResult> Result
        {
            get
            {
                return result;
            }
        }

        private ISearchResult selectedItem;
        public ISearchResult SelectedItem
        {
            get
            {
                return selectedItem;
            }
            set
            {
                selectedItem = value;
                this.RaisePropertyChanged("SelectedItem");
            }
        }

        /// <summary>
        /// Check if default scrip module list is not empty
        /// Else, if any scrip has been searched, return Visible
        /// </summary>
        public Visibility IsVisible
        {
            // With input present and modules requested, the panel shows only when rows exist and
            // either the input is focused, the first module is one of the listed market watch or
            // order modules, or UpdateResult set the module-name match flag. CHART is searched by
            // UpdateResult but is not in this list, so for CHART alone the panel stays collapsed.
            // With no modules, any row shows the panel. With InputData null, the panel collapses
            // even if rows exist.
            get
            {
                if (this.InputData != null)
                {
                    if (this.InputData.Modules.Count() > 0)
                    {
                        var module = this.InputData.Modules.First().ModuleName;
                        if (this.Result.Count > 0)
                        {
                            if (this.InputData.IsFocusedModule || module == SS_Modules.MARKETDEPTH || module == SS_Modules.MARKETWATCH || module == SS_Modules.NEWORDER || module == SS_Modules.GLOBALMARKETWATCH || module == SS_Modules.PREDEFINEDMARKETWATCH || module == SS_Modules.LOCALMARKETWATCH)
                            {
                                return Visibility.Visible;
                            }
                        }
                        if (this.Result.Count > 0)
                        {
                            if (this.IsScripMatchedWithModuleName)
                            {
                                return Visibility.Visible;
                            }
                        }
                        return Visibility.Collapsed;
                    }
                    else if (this.Result.Count > 0)
                    {
                        return Visibility.Visible;
                    }
                }
                return Visibility.Collapsed;
            }
        }

        private bool isMoreClick;
        public bool IsMoreClick
        {
            get
            {
                return isMoreClick;
            }
            set
            {
                isMoreClick = value;
                this.RaisePropertyChanged("IsMoreClick");
                // IsScrollVisible is mirrored and the scroll handler is told only when
                // OnScrollVisibility is registered; otherwise only the flag itself changes. The
                // flag also lifts the four-row cap in AddSearchResult.
                if (SSUtility.OnScrollVisibility != null)
                {
                    this.IsScrollVisible = this.IsMoreClick;
                    SSUtility.OnScrollVisibility(this.IsMoreClick);
                }
            }
        }

        private Visibility isMoreTextVisible;
        public Visibility IsMoreTextVisible
        {
            get
            {
                return isMoreTextVisible;
            }
            set
            {
                isMoreTextVisible = value;
                this.RaisePropertyChanged("IsMoreTextVisible");
            }
        }

        private bool isScripMatchedWithModuleName;
        public bool IsScripMatchedWithModuleName
        {
            get
            {
                return isScripMatchedWithModuleName;
            }
            set
            {
                isScripMatchedWithModuleName = value;
                this.RaisePropertyChanged("IsScripMatchedWithModuleName");
            }
        }

        private SmartSearchInput inputData;
        public SmartSearchInput InputData
        {
            get
            {
                return inputData;
            }
            set
            {
                inputData = value;
                this.RaisePropertyChanged("InputData");
            }
        }

        public bool IsNoRecordsFound
        {
            get
            {
                return false;
            }
        }

        private bool isScrollVisible;
        public bool IsScrollVisible
        {
            get
            {
                return isScrollVisible;
            }
            set
            {
                isScrollVisible = value;
                this.RaisePropertyChanged("IsScrollVisible");
            }
        }

        /// <summary>
        /// UpdateResult for Search
        /// </summary>
        /// <param name="data">Search Input</param>
        public void UpdateResult(SmartSearchInput data, bool isMoreClick)
        {
            try
            {
                // The dictionary is cleared first and under the lock, so the timer cannot send the
                // previous search's items while the rows are being rebuilt.
                lock (this.marketWtachItem)
                {
                    this.marketWtachItem.Clear();
                }
                this.result.Clear();
                this.tempMkt.Clear();
                this.InputData = data;
                this.IsMoreTextVisible = Visibility.Collapsed;
                this.IsScripMatchedWithModuleName = false;
                SS_Modules module = SS_Modules.NONE;
                // The scroll range is reset, so a new search in "more" mode refreshes nothing
                // until the next scroll event.
                topvisiblerecord = 0;
                bottomVisiblerecord = 0;
                if (data.Modules.Count() > 0)
                {
                    // Only the first requested module decides the branch. With no modules, module
                    // stays NONE.
                    module = data.Modules.First().ModuleName;
                }
                // Parsed scrips are searched when the input is focused, when no module was named,
                // or when the first module is one of these market watch, order or chart modules.
                if (data.IsFocusedModule || data.Modules.Count() == 0 || module == SS_Modules.MARKETDEPTH || module == SS_Modules.MARKETWATCH || module == SS_Modules.LOCALMARKETWATCH || module == SS_Modules.GLOBALMARKETWATCH || module == SS_Modules.NEWORDER || module == SS_Modules.CHART)
                {
                    if (data.Scrips.Count > 0)
                    {
                        foreach (ScripDetail sd in data.Scrips)
                        {
                            // A scrip with no exchange is searched on both exchanges. Its own temp
                            // item is added once any row exists at all, because result.Count
                            // counts rows from every earlier scrip, not only this one.
                            if (string.IsNullOrWhiteSpace(sd.Exchange))
                            {
                                this.FindResult(sd, null, false);
                                if (this.result.Count > 0)
                                {
                                    this.AddTempMarketWatchItem(sd, false);
                                }
                            }
                            else
                            {
                                string exchange = sd.Exchange;
                                // Only scrips tagged NSE or BSE are searched, and only on that
                                // exchange. isMktPovit is true here, so AddSearchResult also
                                // queues the counterpart scrips into tempMkt. Scrips with any
                                // other exchange are skipped.
                                if (exchange == SS_Modules.BSE.ToString() || exchange == SS_Modules.NSE.ToString())
                                {
                                    this.FindResult(sd, sd.Exchange, true);
                                }
                            }
                        }
                    }
                    else
                    {
                        // With no parsed scrips, the whole raw text, upper-cased and trimmed, is
                        // used as the symbol.
                        ScripDetail sd = new ScripDetail() { Symbol = StringUtility.TrimStartEnd(data.RawText.ToUpper()) };
                        this.FindResult(sd, null, false);
                    }
                }
                //If input is valid but Scrip is empty - MarketWatch or scrip panel
                else if (data.Modules.Count() > 0)
                {
                    // For other modules, a search runs only when the parser found no scrip. It
                    // then uses the current text and sets the match flag, which IsVisible uses to
                    // show the panel.
                    if (data.Scrips.Count == 0)
                    {
                        string text = SSUtility.GetCurrentText();
                        if (!string.IsNullOrWhiteSpace(text))
                        {
                            ScripDetail sd = new ScripDetail()
                            {
                                Symbol = text
                            };
                            var result = sd;
                            this.FindResult(result, null, false);
                            this.IsScripMatchedWithModuleName = true;
                        }
                    }
                }
                
                // The parameter only shows the "more" text. It does not change the IsMoreClick
                // property, which is what lifts the row cap.
                if (isMoreClick)
                {
                    this.IsMoreTextVisible = Visibility.Visible;
                }

                // Raised after the whole rebuild so that bindings reading Result through the
                // property re-evaluate once.
                this.RaisePropertyChanged("Result");
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed, so any rows added before the failure stay
                // in Result.
                SSLog.Log(MethodBase.GetCurrentMethod().DeclaringType.Name + ex.StackTrace, LogType.Exception);
            }
        }

        /// <summary>
        /// Find Result
        /// </summary>
        /// <param name="sd">Scrip Detail</param>
        private void FindResult(ScripDetail sd, string module, bool isMktPovit)
        {
            try
            {
                // The exchange name passed in decides which master is queried. Null or any other
                // value queries NSE first and then BSE, so NSE rows come first and duplicate names
                // found in the BSE pass are dropped by AddSearchResult.
                if (module == SS_Modules.NSE.ToString())
                {
                    this.FindResultNSE(sd, isMktPovit);
                }
                else if (module == SS_Modules.BSE.ToString())
                {
                    this.FindResultBSE(sd, isMktPovit);
                }
                else
                {
                    this.FindResultNSE(sd, isMktPovit);
                    this.FindResultBSE(sd, isMktPovit);
                }
            }
            catch (Exception ex)
            {
                SSLog.Log(MethodBase.GetCurrentMethod().DeclaringType.Name + ex.StackTrace, LogType.Exception);
            }
        }
        private void FindResultBSE(ScripDetail sd, bool isMktPovit)
        {
            try
            {
                // Matches are rows whose GetName equals the symbol, ignoring case, ordered by
                // name, then expiry, then strike. The query is deferred: it runs again at each
                // Count and at enumeration, so a failing Convert.ToDateTime surfaces in whichever
                // method enumerates it and is logged there.
                IEnumerable<ScripMaster> sm = MarketData.RMScripmaster.Values
                       .Where(s => string.Equals(RelavanceMatchUtility.GetName(s), sd.Symbol, StringComparison.OrdinalIgnoreCase))
                       .OrderBy(s => s.Name)
                       .ThenBy(s => Convert.ToDateTime(s.ExpDate))
                       .ThenBy(s => s.Strike);

                //If user search with Instrument Name with no Exchange. And next tries to with words: OPT, FUT or OPTIDX, FUT etc.
                this.Sort(sd, ref sm);
                // Sort may have replaced sm with a narrower or a fallback query, so the count is
                // taken only after it returns.
                if (sm.Count() > 0)
                {
                    // This check only skips the call once more than four rows exist. The cap
                    // itself, and "more" mode, are handled inside AddSearchResult.
                    if (this.result.Count <= 4)
                    {
                        this.AddSearchResult(sm, isMktPovit);
                    }
                }
            }
            catch (Exception ex)
            {
                SSLog.Log(MethodBase.GetCurrentMethod().DeclaringType.Name + ex.StackTrace, LogType.Exception);
            }
        }

        private void FindResultNSE(ScripDetail sd, bool isMktPovit)
        {
            try
            {
                // Same query as FindResultBSE but over NRScripmaster. The order of the results
                // sets the order of the rows added.
                IEnumerable<ScripMaster> sm = MarketData.NRScripmaster.Values
                       .Where(s => string.Equals(RelavanceMatchUtility.GetName(s), sd.Symbol, StringComparison.OrdinalIgnoreCase))
                       .OrderBy(s => s.Name)
                       .ThenBy(s => Convert.ToDateTime(s.ExpDate))
                       .ThenBy(s => s.Strike);

                //If user search with Instrument Name with no Exchange. And next tries to with words: OPT, FUT or OPTIDX, FUT etc.
                this.Sort(sd, ref sm);
                if (sm.Count() > 0)
                {
                    if (this.result.Count <= 4)
                    {
                        this.AddSearchResult(sm, isMktPovit);
                    }
                }
            }
            catch (Exception ex)
            {
                SSLog.Log(MethodBase.GetCurrentMethod().DeclaringType.Name + ex.StackTrace, LogType.Exception);
            }
        }

        /// <summary>
        /// Add search result
        /// </summary>
        /// <param name="sm">sm</param>
        private void AddSearchResult(IEnumerable<ScripMaster> sm, bool isMktPovit)
        {
            try
            {
                // The enumerator is disposed by the using block, including on the early return at
                // the four-row cap.
                using (var ie = sm.GetEnumerator())
                {
                    while (ie.MoveNext())
                    {
                        ScripMaster scrip = ie.Current;
                        List<MarketWatchItem> list = new List<MarketWatchItem>();
                        // The cap is checked before the filters below. For example, with six
                        // matches and IsMoreClick false, four rows are added, then the fifth match
                        // shows the "more" text and stops the loop. In "more" mode there is no
                        // cap.
                        if (this.result.Count == 4)
                        {
                            if (this.IsMoreClick == false)
                            {
                                this.IsMoreTextVisible = Visibility.Visible;
                                return;
                            }
                        }
                        // Scrips whose instrument_name equals the future, index or option resource
                        // are skipped. A null instrument_name is kept.
                        if (scrip.instrument_name == null || (scrip.instrument_name != SSResource.MarketDepthFut && scrip.instrument_name != SSResource.MarketDepthIdx && scrip.instrument_name != SSResource.Opt))
                        {
                            // Deduplicates by name across both passes. If the NSE pass already
                            // added a row with this name, the same name from BSE adds nothing.
                            if (!this.result.Any(s => ((SS_ScripModel)s).ScripCode == RelavanceMatchUtility.GetName(scrip)))
                            {
                                // The first item in the row's list is always the row's own
                                // exchange and token.
                                list.Add(this.GetMarketWatchItemFromScripDetails(new ScripDetail() { Exchange = scrip.Exchange, ScripCode = scrip.Token }));

                                SS_ScripModel m = new SS_ScripModel()
                                {
                                    ScripCode = RelavanceMatchUtility.GetName(scrip),
                                    Exchange = scrip.Exchange,
                                    ModuleType = SS_ModuleType.CurrScrip,
                                    DerToken = -1,
                                };
                                // The row's own token goes into the symbol slot of its exchange.
                                // OnTickReceived matches ticks against these slots.
                                string token = scrip.Token;
                                if (scrip.Exchange == SS_Modules.NSE.ToString())
                                {
                                    m.NSESymbol = token;
                                }
                                else if (scrip.Exchange == SS_Modules.BSE.ToString())
                                {
                                    m.BSESymbol = token;
                                }
                                // For an NSE row, the same name is looked up in RMScripmaster, the
                                // master FindResultBSE queries, and the first hit is taken. A
                                // usable hit fills the BSE slot and adds a second item. No hit
                                // sets BSE_LTP to -1, a marker that GetDefaultScripModel reads. A
                                // hit that is a future or index leaves BSE_LTP unchanged.
                                if (m.Exchange == SS_Modules.NSE.ToString())
                                {
                                    var dr = MarketData.RMScripmaster.Where(s => RelavanceMatchUtility.GetName(s.Value) == RelavanceMatchUtility.GetName(scrip)).Select(s => s.Value).FirstOrDefault();
                                    if (dr != null)
                                    {
                                        if (dr.instrument_name == null || (dr.instrument_name != SSResource.MarketDepthFut && dr.instrument_name != SSResource.MarketDepthIdx))
                                        {
                                            m.BSE_LTP = 0;
                                            m.BSESymbol = dr.Token;
                                            list.Add(this.GetMarketWatchItemFromScripDetails(new ScripDetail() { Exchange = dr.Exchange, ScripCode = dr.Token }));
                                            if (isMktPovit)
                                            {
                                                ScripDetail sd = new ScripDetail() 
                                                { Exchange = dr.Exchange, 
                                                    ScripCode = dr.Token 
                                                };
                                                this.AddTempMarketWatchItem(sd, this.IsMoreClick);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        m.BSE_LTP = -1;
                                    }
                                }
                                else if (m.Exchange == SS_Modules.BSE.ToString())
                                {
                                    var dr = MarketData.NRScripmaster.Where(s => RelavanceMatchUtility.GetName(s.Value) == RelavanceMatchUtility.GetName(scrip)).Select(s => s.Value).FirstOrDefault();
                                    if (dr != null)
                                    {
                                        if (dr.instrument_name == null || (dr.instrument_name != SSResource.MarketDepthFut && dr.instrument_name != SSResource.MarketDepthIdx))
                                        {
                                            m.NSE_LTP = 0;
                                            m.NSESymbol = dr.Token;
                                            list.Add(this.GetMarketWatchItemFromScripDetails(new ScripDetail() { Exchange = dr.Exchange, ScripCode = dr.Token }));
                                            if (isMktPovit)
                                            {
                                                ScripDetail sd = new ScripDetail()
                                                { Exchange = dr.Exchange,
                                                    ScripCode = dr.Token
                                                };
                                                this.AddTempMarketWatchItem(sd, this.IsMoreClick);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        m.NSE_LTP = -1;
                                    }
                                }
                                // The row is added before its items are stored. AddMarketWatchItem
                                // keeps the first list for a key, which matches the deduplication
                                // on ScripCode above.
                                this.result.Add(m);

                                this.AddMarketWatchItem(m.ScripCode, list);
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                SSLog.Log(MethodBase.GetCurrentMethod().DeclaringType.Name + ex.StackTrace, LogType.Exception);
            }
        }

        /// <summary>
        /// GetMarketWatchItemFromScripDetail
        /// </summary>
        private MarketWatchItem GetMarketWatchItemFromScripDetails(ScripDetail sd)
        {
            // Created before the try block, so a failure still returns this partly filled item and
            // callers never receive null.
            MarketWatchItem mkw = new MarketWatchItem();
            try
            {
                mkw.Exchange = sd.Exchange;
                mkw.Symbol = sd.ScripCode;
                mkw.ExchangeCode = MarketHelper.GetExchangeCode(sd.Exchange);
                // ScripCode is the exchange code followed by the token.
                mkw.ScripCode = mkw.ExchangeCode + mkw.Symbol;

                return mkw;
            }
            catch (Exception ex)
            {
                SSLog.Log(MethodBase.GetCurrentMethod().DeclaringType.Name + ex.StackTrace, LogType.Exception);
                return mkw;
            }
        }

        /// <summary>
        /// AddMarketWatchItem
        /// </summary>
        /// <param name="symbol"></param>
        /// <param name="list"></param>
        private void AddMarketWatchItem(string symbol, List<MarketWatchItem> list)
        {
            lock (this.marketWtachItem)
            {
                // A duplicate key is ignored and the first list stored for that ScripCode is kept.
                if (this.marketWtachItem.ContainsKey(symbol) == false)
                {
                    this.marketWtachItem.Add(symbol, list);
                }
            }
        }

        /// <summary>
        /// Adds the scrip to the default market watch list
        /// </summary>
        /// <param name="sd"></param>
        private void AddTempMarketWatchItem(ScripDetail sd, bool isMktPovit)
        {
            try
            {
                MarketWatchItem mkw = new MarketWatchItem();
                // A scrip with no exchange defaults to NSE.
                mkw.Exchange = sd.Exchange != null ? sd.Exchange : SS_Modules.NSE.ToString();
                mkw.ExchangeCode = MarketHelper.GetExchangeCode(mkw.Exchange);
                // Without a token, the scrip code is looked up from the trimmed symbol on the
                // resolved exchange. ScripCode is not set on this item.
                if (sd.ScripCode == null)
                {
                    var exchange = MarketHelper.GetExchange(mkw.Exchange);
                    mkw.Symbol = MarketHelper.GetScripCode(exchange, StringUtility.TrimStartEnd(sd.Symbol));
                }
                else
                {
                    mkw.Symbol = sd.ScripCode;
                }
                this.tempMkt.Add(mkw);
            }
            catch (Exception ex)
            {
                SSLog.Log(MethodBase.GetCurrentMethod().DeclaringType.Name + ex.StackTrace, LogType.Exception);
            }
        }

        /// <summary>
        /// OnTickReceived for MarketData feed
        /// </summary>
        /// <param name="data"></param>
        public void OnTickReceived(Tick data)
        {
            try
            {
                SS_ScripModel item = null;

                // Only nseFO and bseFO ticks are applied. The row is found by the tick's token
                // matched against the row's NSE or BSE token for that exchange.
                if (data.exchange == Constants.ExCode.nseFO || data.exchange == Constants.ExCode.bseFO)
                {
                    item = this.result.Where(s => (data.exchange == Constants.ExCode.nseFO ? ((SS_ScripModel)s).NSESymbol : ((SS_ScripModel)s).BSESymbol) == data.Token).FirstOrDefault() as SS_ScripModel;
                }
                if (item != null)
                {
                    if (data.exchange == Constants.ExCode.nseFO)
                    {
                        item.NSE_LTP = data.Ltp;
                    }
                    else if (data.exchange == Constants.ExCode.bseFO)
                    {
                        item.BSE_LTP = data.Ltp;
                    }
                    // ForeColor takes the tick's BsDiff whichever exchange's price changed, so the
                    // row colour follows the latest tick from either side.
                    item.ForeColor = data.BsDiff;
                }
            }
            catch (Exception ex)
            {
                SSLog.Log(MethodBase.GetCurrentMethod().DeclaringType.Name + ex.StackTrace, LogType.Exception);
            }

        }

        /// <summary>
        /// Update result when Marketwatch feed comes
        /// </summary>
        /// <param name="data"></param>
        public void OnMarketWatchReceived(MarketWatchVO data)
        {
            try
            {
                var exchange = data.tr.exchange;
                if (exchange == Constants.ExCode.nseFO)
                {
                    if (this.result.Any(s => ((SS_ScripModel)s).NSESymbol == data.tr.Token))
                    {
                        var item = this.result.Where(s => ((SS_ScripModel)s).NSESymbol == data.tr.Token).FirstOrDefault();
                    }
                }
                else if (exchange == Constants.ExCode.bseCUR)
                {
                    if (this.result.Any(s => ((SS_ScripModel)s).BSESymbol == data.tr.Token))
                    {
                        var item = this.result.Where(s => ((SS_ScripModel)s).InstrumentName == data.tr.Token).FirstOrDefault();
                    }
                }
            }
            catch (Exception ex)
            {
                SSLog.Log(MethodBase.GetCurrentMethod().DeclaringType.Name + ex.StackTrace, LogType.Exception);
            }
        }

        public void LoadKeywords()
        {
        }

        public List<KeywordDetail> GetKeywords(string aliasName)
        {
            return new List<KeywordDetail>();
        }

        /// <summary>
        /// Clears the rows and "more" mode but not the dictionary, tempMkt or scroll range.
        /// UpdateUI then loops up to Result.Count, which is 0, and sends nothing until the next
        /// search.
        /// </summary>
        public void ClearResult()
        {
            this.result.Clear();
            this.IsMoreClick = false;
            this.RaisePropertyChanged("Result");
        }

        private void Sort(ScripDetail sd, ref IEnumerable<ScripMaster> sm)
        {
            // Filters are applied one after another to the incoming query, and each step casts
            // entries to CurrencyScripMaster. An entry of another type fails at enumeration and is
            // logged. For example, with a derivative type and option CE, step one keeps entries of
            // that instrument type with an option type, and step three keeps those with OptType
            // "CE".
            try
            {
                if (sd.DerivativeType != 0)
                {
                    // Name is compared exactly with the symbol here, unlike the case-insensitive
                    // GetName match that built sm.
                    sm = sm.Cast<CurrencyScripMaster>()
                                        .Where(s => s.Name == sd.Symbol && s.InstrumentType == sd.DerivativeType.ToString() && s.OptType != null).OrderBy(s => s.Name)
                                        .ThenBy(s => Convert.ToDateTime(s.ExpDate))
                                        .ThenBy(s => s.Strike)
                                        .ThenBy(s => s.OptType);
                }
                else if (!string.IsNullOrWhiteSpace(sd.ExpiryDate))
                {
                    sm = sm.Cast<CurrencyScripMaster>()
                                  .Where(s => s.Name == sd.Symbol && StringUtility.TrimStartEnd(s.ExpDate) == sd.ExpiryDate)
                                  .OrderBy(s => RelavanceMatchUtility.GetName(s));
                }

                // 0 means no option type was given. CEPE keeps both calls and puts, and any other
                // value keeps only that option type.
                if (sd.OptionType != 0 && sd.OptionType != SS_OptionType.CEPE)
                {
                    sm = sm.Cast<CurrencyScripMaster>()
                                         .Where(s => s.Name == sd.Symbol && s.OptType == sd.OptionType.ToString()).OrderBy(s => s.Name)
                                         .ThenBy(s => Convert.ToDateTime(s.ExpDate))
                                         .ThenBy(s => s.Strike)
                                         .ThenBy(s => s.OptType);
                }
                else if (sd.OptionType == SS_OptionType.CEPE)
                {
                    sm = sm.Cast<CurrencyScripMaster>()
                                         .Where(s => s.Name == sd.Symbol && (s.OptType == SS_OptionType.CE.ToString() || s.OptType == SS_OptionType.PE.ToString())).OrderBy(s => s.Name)
                                         .ThenBy(s => Convert.ToDateTime(s.ExpDate))
                                         .ThenBy(s => s.Strike)
                                         .ThenBy(s => s.OptType);
                }

                // The default strike resource means "any strike". float.Parse runs for every entry
                // as the query is enumerated, so text that cannot be parsed throws and is logged.
                if (!string.IsNullOrWhiteSpace(sd.Strike))
                {
                    if (sd.Strike != SSResource.DefaultStrike)
                    {
                        sm = sm.Cast<CurrencyScripMaster>()
                                         .Where(s => s.Strike == float.Parse(sd.Strike))
                                         .OrderBy(s => RelavanceMatchUtility.GetName(s));
                    }
                }

                // When nothing matched, or the parser left unrecognized words, and no derivative,
                // option or expiry was given, the query is replaced by an exact name match on the
                // whole raw text in NRScripmaster. A strike alone does not prevent this. InputData
                // must already be set, which UpdateResult does before searching.
                if (sm.Count() == 0 || this.InputData.UnrecognizedWords.Count() > 0)
                {
                    if (sd.DerivativeType == 0 && sd.OptionType == 0 && string.IsNullOrWhiteSpace(sd.ExpiryDate))
                    {
                        sm = MarketData.NRScripmaster.Values
                             .Where(s => string.Equals(RelavanceMatchUtility.GetName(s).ToUpper(), StringUtility.TrimStartEnd(this.InputData.RawText.ToUpper()), StringComparison.OrdinalIgnoreCase))
                             .OrderBy(s => s.Name)
                             .ThenBy(s => Convert.ToDateTime(s.ExpDate))
                             .ThenBy(s => s.Strike);
                    }
                }
            }
            catch (Exception ex)
            {
                SSLog.Log(MethodBase.GetCurrentMethod().DeclaringType.Name + ex.StackTrace, LogType.Exception);
            }
        }

        /// <summary>
        /// GetDefaultScripModule
        /// </summary>
        /// <returns></returns>
        public List<MarketWatchItem> GetDefaultScripModel()
        {
            try
            {
                // Clearing here discards the temp items queued during UpdateResult. The returned
                // list is this field itself, so the next call or the next search clears what the
                // caller holds.
                this.tempMkt.Clear();

                if (this.result.Count() > 0)
                {
                    // InputData must be non-null whenever rows exist, which holds after
                    // UpdateResult.
                    if (this.InputData.Scrips.Count() > 0)
                    {
                        var item = this.result.First() as SS_ScripModel;

                        if (item != null)
                        {
                            // NSE is preferred unless AddSearchResult marked NSE_LTP as -1,
                            // meaning a BSE row had no NSE counterpart. In that case BSE is used
                            // when its own marker is not -1.
                            if (item.NSE_LTP != -1)
                            {
                                this.tempMkt.Add(new MarketWatchItem()
                                {
                                    Symbol = item.NSESymbol,
                                    ScripCode = item.ScripCode,
                                    Exchange = SS_Modules.NSE.ToString(),
                                    ExchangeCode = SS_Modules.NSE.ToString(),
                                });
                            }
                            else if (item.BSE_LTP != -1)
                            {
                                this.tempMkt.Add(new MarketWatchItem()
                                {
                                    Symbol = item.BSESymbol,
                                    ScripCode = item.ScripCode,
                                    Exchange = SS_Modules.BSE.ToString(),
                                    ExchangeCode = SS_Modules.BSE.ToString(),
                                });
                            }
                        }
                    }
                }
                return this.tempMkt;
            }
            catch (Exception ex)
            {
                SSLog.Log(MethodBase.GetCurrentMethod().DeclaringType.Name + ex.StackTrace, LogType.Exception);
                return this.tempMkt;
            }
        }
        /// <summary>
        /// RefreshUI market data
        /// </summary>
        /// <param name="data">data</param>
        private void UpdateUI(object data)
        {
            // This lock guards only against other code that locks the same dictionary.
            // UpdateResult and AddMarketWatchItem take the same lock when changing it.
            lock (this.marketWtachItem)
            {
                if (this.marketWtachItem.Count() > 0)
                {
                    List<MarketWatchItem> tempMarketWatchItem = new List<MarketWatchItem>();
                    // In "more" mode, only the scrolled-in range is sent. For example, with top 2
                    // and bottom 5, entries 2, 3 and 4 are sent if the dictionary has that many.
                    // Otherwise, entries up to the row count are sent.
                    if (this.IsMoreClick)
                    {

                        for (int i = Math.Max(topvisiblerecord, 0); i < bottomVisiblerecord && i < this.marketWtachItem.Count; i++)
                        {
                            var item = this.marketWtachItem.ElementAt(i);
                            List<MarketWatchItem> gl = item.Value;

                            for (int j = 0; j < gl.Count; j++)
                            {
                                tempMarketWatchItem.Add(gl[j]);
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < this.Result.Count && i < this.marketWtachItem.Count; i++)
                        {
                            var item = this.marketWtachItem.ElementAt(i);
                            List<MarketWatchItem> gl = item.Value;

                            for (int j = 0; j < gl.Count; j++)
                            {
                                tempMarketWatchItem.Add(gl[j]);
                            }
                        }
                    }
                    // RefreshUI is skipped when nothing was gathered, for example when the "more"
                    // range is still 0 to 0.
                    if (tempMarketWatchItem.Count > 0)
                    {
                        SSUtility.RefreshUI(tempMarketWatchItem);
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the range of visible rows for the price refresh
        /// </summary>
        /// <param name="e"></param>
        public void OnScrollChanged(Microsoft.Expression.Interactivity.Core.ScrollChangedEventArgs e)
        {
            try
            {
                // With no visible rows, the previous range is kept.
                List<object> visibleItems = SSUtility.GetVisibleItems(e.ScrollViewer, e.ItemsControl);
                if (visibleItems.Count == 0)
                {
                    return;
                }
                // If no row matches the first visible item, IndexOf receives null and returns -1.
                // UpdateUI clamps that to 0 with Math.Max.
                topvisiblerecord = this.result.IndexOf(this.result.OfType<SS_ScripModel>().FirstOrDefault(s => s.ScripCode == ((SS_ScripModel)visibleItems[0]).ScripCode));
                // For example, a top of 3 with 4 visible items gives a bottom of 7. Because
                // UpdateUI stops before the bottom, rows 3 to 6 are refreshed.
                bottomVisiblerecord = topvisiblerecord + visibleItems.Count;
            }
            catch (Exception ex)
            {
                SSLog.Log(MethodBase.GetCurrentMethod().DeclaringType.Name + ex.StackTrace, LogType.Exception);
            }
        }
    }
}
