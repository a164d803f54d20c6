/*
 * Searches the in-memory scrip store MarketData.NSelect for the local market watch module of the
 * quick-search panel. UpdateResult resets all state, then sends each parsed scrip to FindResult
 * once for BSE and once for NSE, or sends the raw or current text alone. FindResult runs an exact
 * name query and falls back to a substring query, and AddSearchResult turns the matches into at
 * most four rows unless "more" was clicked. A 500 ms timer started in the constructor runs
 * UpdateUI on a thread-pool thread, which passes the market watch items of the rows in view to
 * RefreshUI. GetDefaultScripModel hands the first row on as one market watch item.
 */
namespace Pelralix.TradeTiger.SmartSearch
{
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Global;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Reflection;
    using System.Threading;
    using System.Windows;
    using GalaSoft.MvvmLight.Command;

    /// <summary>
    /// Localmarketwatchviewmodel class implementation
    /// </summary>
    internal partial class LocalMarketWatchViewModel : INotifyPropertyChanged, IModule
    {
        /// <summary>
        /// Backing field for ScrollChanged. The constructor sets it to a command that calls
        /// OnScrollChanged with the scroll event.
        /// </summary>
        private RelayCommand<Microsoft.Expression.Interactivity.Core.ScrollChangedEventArgs> m_Scroll;

        /// <summary>
        /// Gets or sets Scroll
        /// </summary>
        public RelayCommand<Microsoft.Expression.Interactivity.Core.ScrollChangedEventArgs> ScrollChanged
        {
            get { return m_Scroll; }
            set { m_Scroll = value; }
        }

        /// <summary>
        /// Start and exclusive end of the entry range that UpdateUI refreshes in "more" mode.
        /// UpdateResult resets both to 0, which leaves that range empty until they are set again.
        /// </summary>
        private int topvisiblerecord = 0;
        private int bottomVisiblerecord = 0;
        /// <summary>
        /// Every collection is built before the timer starts, because the first UpdateUI call reads
        /// marketWtachItem and can come right away.
        /// </summary>
        public LocalMarketWatchViewModel()
        {
            this.result = new ObservableCollection<ISearchResult>();
            this.marketWtachItem = new Dictionary<string, List<MarketWatchItem>>();
            this.tempMkt = new List<MarketWatchItem>();
            this.ScrollChanged = new RelayCommand<Microsoft.Expression.Interactivity.Core.ScrollChangedEventArgs>(OnScrollChanged);
            
            // With a due time of 0 and a period of 500 ms, UpdateUI runs at once on a thread-pool
            // thread and then every half second, even before the first search.
            TimerCallback tm = UpdateUI;
            //timer object - this timer object will kick off the threadStart after a 0 second delay
            this.timerRef = new Timer(tm, null, 0, 500);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notifies on whatever thread calls it. With no subscriber it does nothing.
        /// </summary>
        public void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Price-refresh entries that UpdateUI reads by position, so entry i is meant to belong to
        /// row i of Result. UpdateResult empties it through ClearMarketWatchItem and refills it
        /// from tempMkt after the rows are built.
        /// </summary>
        private Dictionary<string, List<MarketWatchItem>> marketWtachItem;

        public string Header
        {
            get
            {
                return SSResource.LocalMarketWatch;
            }
        }

        public SS_Modules ModuleName
        {
            get
            {
                return SS_Modules.LOCALMARKETWATCH;
            }
        }

        public int Priority
        {
            get
            {
                return (int)ModulePriority.LOCALMARKETWATCH;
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
            get
            {
                // InputData stays null until the first UpdateResult call, so the panel is
                // collapsed until something has been searched.
                if (this.InputData != null)
                {
                    if (this.InputData.Modules.Count() > 0)
                    {
                        var module = this.InputData.Modules.First().ModuleName;
                        if (this.Result.Count > 0)
                        {
                            // A focused module, or one of these market modules at the head of the
                            // input, shows any rows at once.
                            if (this.InputData.IsFocusedModule || module == SS_Modules.MARKETDEPTH || module == SS_Modules.MARKETWATCH || module == SS_Modules.NEWORDER || module == SS_Modules.GLOBALMARKETWATCH || module == SS_Modules.PREDEFINEDMARKETWATCH || module == SS_Modules.LOCALMARKETWATCH)
                            {
                                return Visibility.Visible;
                            }
                        }
                        // For any other leading module the rows count only when UpdateResult found
                        // them through the current text and set IsScripMatchedWithModuleName.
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
                        // With no modules in the input, a single row is enough to show the panel.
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
                // Without a scroll-visibility listener only the flag and its change notice are
                // set. IsMoreTextVisible is recomputed only when a listener is attached.
                if (SSUtility.OnScrollVisibility != null)
                {
                    this.IsMoreTextVisible = this.CheckIfMoreTextRequired();
                    // Unlike the currency module, the listener gets this instance and the current
                    // IsScrollVisible value.
                    SSUtility.OnScrollVisibility(this, this.IsScrollVisible);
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
                // Returns false for every input, so this module never reports an empty search
                // through this property.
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
                // Earlier refresh entries, rows and handed-out items are dropped first, so nothing
                // from the last query carries over into this one.
                this.ClearMarketWatchItem();
                this.IsScripMatchedWithModuleName = false;

                this.Result.Clear();
                this.tempMkt.Clear();
                this.InputData = data;
                this.IsMoreTextVisible = Visibility.Collapsed;
                // The scroll flag starts false. AddSearchResult sets it again when a match arrives
                // with four rows already shown and "more" not clicked.
                this.IsScrollVisible = false;
                SS_Modules module = SS_Modules.NONE;
                // With both values at 0, the "more" loop in UpdateUI refreshes nothing until the
                // visible range is set again.
                this.topvisiblerecord = 0;
                this.bottomVisiblerecord = 0;
                if (data.Modules.Count() > 0)
                {
                    module = data.Modules.First().ModuleName;
                }
                // With no modules, a focused module, or one of these modules leading, the input's
                // own scrips or raw text are searched. Any other leading module uses the current
                // text below.
                if (data.IsFocusedModule || data.Modules.Count() == 0 || module == SS_Modules.MARKETDEPTH || module == SS_Modules.MARKETWATCH || module == SS_Modules.LOCALMARKETWATCH || module == SS_Modules.GLOBALMARKETWATCH || module == SS_Modules.NEWORDER || module == SS_Modules.CHART)
                {
                    if (data.Scrips.Count > 0)
                    {
                        // Each parsed scrip is searched on BSE and then on NSE. BSE rows therefore
                        // come first.
                        foreach (ScripDetail sd in data.Scrips)
                        {
                            //For BSE
                            this.FindResult(sd, SS_Modules.BSE.ToString());

                            //For NSE
                            this.FindResult(sd, SS_Modules.NSE.ToString());
                        }
                    }
                    else
                    {
                        // The raw text is trimmed here but not upper-cased. With a null exchange
                        // and a null module, FindResult takes its any-exchange query.
                        ScripDetail sd = new ScripDetail() { Symbol = StringUtility.TrimStartEnd(data.RawText) };
                        this.FindResult(sd, null);
                    }
                }
                //If input is valid but Scrip is empty - MarketWatch or scrip panel
                else if (data.Modules.Count() > 0)
                {
                    if (data.Scrips.Count == 0)
                    {
                        // The exchange comes from the leading module. When that value is not null,
                        // FindResult takes its with-exchange query instead of the any-exchange
                        // one.
                        string text = this.GetCurrentText();
                        if (!string.IsNullOrWhiteSpace(text))
                        {
                            ScripDetail sd = new ScripDetail()
                            {
                                Symbol = text,
                                Exchange = ModulesToExchange.GetModulesToExchange(module)
                            };

                            this.FindResult(sd, null);
                            // IsVisible checks this flag for a leading module outside its list, so
                            // rows found here can still show the panel.
                            this.IsScripMatchedWithModuleName = true;
                        }
                    }
                }
                
                // A "more" request makes the more text visible and overrides the Collapsed value
                // set at the start.
                if (isMoreClick)
                {
                    this.IsMoreTextVisible = Visibility.Visible;
                }

                // This step must come after all the rows are added, because the refresh items are
                // built from tempMkt, which is empty at this point unless something else filled
                // it.
                AddMarketWatchItem(tempMkt);
                this.ProcessMarketWatchItem();

                this.RaisePropertyChanged("Result");
            }
            catch (Exception ex)
            {
                // Every failure is logged and swallowed. Rows added before the exception stay, and
                // the later steps, such as rebuilding the refresh entries, are skipped.
                SSLog.Log(MethodBase.GetCurrentMethod().DeclaringType.Name + ex.StackTrace, LogType.Exception);
            }
        }

        /// <summary>
        /// Find Result
        /// </summary>
        /// <param name="sd">Scrip Detail</param>
        private void FindResult(ScripDetail sd, string module)
        {
            // The scrip's own exchange is checked before the module argument, so a scrip with an
            // exchange ignores the module it was passed. For example, the BSE call and the NSE
            // call that UpdateResult makes for such a scrip both run the same with-exchange query,
            // and the second call adds no duplicate rows.
            try
            {
                if (sd.Exchange == null)
                {
                    //Without exchange search
                    if (module != null)
                    {
                        // The exchange in the store is compared against the lower-cased module
                        // name.
                        var sm = MarketData.NSelect
                        .Where(s => s.InstrumentName.Equals(sd.Symbol) 
                            && s.Exchange.ToString().Equals(module.ToLower()))
                            
                        .Select(s => s as SmartSearchMemory);

                        // sm is a deferred query. Count() runs it once here, and AddSearchResult
                        // runs it again while enumerating.
                        if (sm.Count() > 0)
                        {
                            // At exactly four rows the call still goes through, and without "more"
                            // AddSearchResult stops at its first match and sets IsScrollVisible.
                            // Above four rows, which only "more" allows, this call adds nothing.
                            if (this.Result.Count <= 4)
                            {
                                this.AddSearchResult(sm);

                            }
                        }
                        else
                        {
                            //FindResultSuggestion for wrong search
                            this.FindResultSuggestion(sd);
                        }
                    }
                    else 
                    {
                        // Because && binds tighter than ||, this matches the symbol on any
                        // exchange. The NCEXCHANGE clause adds nothing.
                        var sm = MarketData.NSelect
                       .Where(s => s.InstrumentName.Equals(sd.Symbol)
                           || s.InstrumentName.Equals(sd.Symbol)
                           && s.Exchange.ToString().Equals(global::Broker.Constants.NCEXCHANGE)).Select(s => s as SmartSearchMemory);

                        if (sm.Count() > 0)
                        {
                            // A failed exact search falls back to the substring suggestions.
                            if (this.Result.Count <= 4)
                            {
                                this.AddSearchResult(sm);

                            }
                        }
                        else
                        {
                            //FindResultSuggestion for wrong search
                            this.FindResultSuggestion(sd);
                        }
                    }
                }
                else
                {
                    //With exhchange search
                    var sm = MarketData.NSelect
                       .Where(s => s.InstrumentName.Equals(sd.Symbol)
                           && s.Exchange.ToString().Equals(sd.Exchange.ToLower()))

                       .Select(s => s as SmartSearchMemory);

                    // The store's exchange text must equal the lower-cased exchange of the scrip,
                    // and the symbol must match the name exactly.
                    if (sm.Count() > 0)
                    {
                        if (this.Result.Count <= 4)
                        {
                            // Passing true stores ScripDetail on each row, which
                            // GetDefaultScripModel needs before it can return anything.
                            this.AddSearchResult(sm, true);

                        }
                    }
                    else
                    {
                        //FindResultSuggestion for wrong search
                        this.FindResultSuggestion(sd);
                    }
                }
            }
            catch (Exception ex)
            {
                SSLog.Log(MethodBase.GetCurrentMethod().DeclaringType.Name + ex.StackTrace, LogType.Exception);
            }
        }

        /// <summary>
        /// To display related search data 
        /// </summary>
        /// <param name="sd"></param>
        private void FindResultSuggestion(ScripDetail sd)
        {
            try
            {
                // The symbol is upper-cased but not trimmed before the substring match. A null
                // symbol throws here, the exception is logged, and no suggestions are added.
                string data = sd.Symbol.ToUpper();

                // The ordering by name decides which matches take the free slots: names that come
                // earlier in this order fill the rows first.
                var sm = from s in MarketData.NSelect
                         where s.InstrumentName.Contains(data)
                         orderby s.InstrumentName
                         select s;

                if (sm.Count() > 0)
                {
                    // This is the same gate as in FindResult, so a call made with more than four
                    // rows adds nothing.
                    if (this.Result.Count <= 4)
                    {
                        this.AddSearchResult(sm);

                    }
                }
            }
            catch (Exception ex)
            {
                SSLog.Log(MethodBase.GetCurrentMethod().DeclaringType.Name + ex.StackTrace, LogType.Exception);
            }
        }

        /// <summary>
        /// Builds one row per distinct InstrumentName, and rows from earlier calls also count
        /// toward the duplicate check and the limit. For example, with three rows present and two
        /// new matches, the first match becomes row four. Without "more", the second match breaks
        /// the loop and sets IsScrollVisible.
        /// </summary>
        private void AddSearchResult(IEnumerable<SmartSearchMemory> sm, bool isWatchlist=false)
        {
            try
            {
                #region commit
                foreach (var scrip in sm)
                {
                    // At four rows without "more", the loop breaks and shows the scroll. With
                    // "more" there is no limit.
                    if (this.Result.Count == 4)
                    {
                        if (this.IsMoreClick == false)
                        {
                            this.IsScrollVisible = true;
                            break;
                        }
                    }
                    if (scrip.Exchange != Constants.ExCode.nseFO && scrip.Exchange != Constants.ExCode.bseFO) //hide derivative from result
                    {
                        // The cast assumes every row is an SS_ScripModel. Any other row type
                        // throws, the exception is logged, and this call ends.
                        if (!this.Result.Any(s => ((SS_ScripModel)s).InstrumentName == scrip.InstrumentName))
                        {
                            // The row starts without a price, and its ScripCode holds the store's
                            // token, not a name.
                            SS_ScripModel m = new SS_ScripModel()
                            {
                                LTP = null,
                                Exchange = ModulesToExchange.GetModulesToExchange(scrip.Exchange).ToString(),
                                InstrumentName = scrip.InstrumentName,
                                ScripCode = scrip.Token,
                                ModuleType = SS_ModuleType.LocalMarketWatch,
                            };
                            // A row also gets watchlist data when it is the first row and its LTP
                            // text shows the invalid value.
                            bool hasValue = this.Result.Any() == false && string.IsNullOrWhiteSpace(m.UserLtpText) == false && 
                                (m.UserLtpText == Constants.invalidLTPValue);
                            if (isWatchlist || hasValue)
                            {
                                //for watchlist
                                m.scripData = new ScripDetail() { ScripCode = m.ScripCode, Symbol = scrip.scrip };
                            }

                            this.Result.Add(m);
                        }
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                SSLog.Log(MethodBase.GetCurrentMethod().DeclaringType.Name + ex.StackTrace, LogType.Exception);
            }
        }

        List<MarketWatchItem> rmitem;
        /// <summary>
        /// GetDefaultScripModule
        /// </summary>
        /// <returns></returns>
        public List<MarketWatchItem> GetDefaultScripModel()
        {
            // Returns the shared tempMkt list itself after clearing it, so each call empties the
            // list an earlier caller received.
            try
            {
                this.tempMkt.Clear();
                // rmitem is rebuilt on every call and holds the item handed out most recently.
                rmitem = new List<MarketWatchItem>();
                if (this.Result.Count() > 0)
                {
                    // Rows found from the raw or current text are never handed on, because this
                    // step needs parsed scrips in the input.
                    if (this.InputData.Scrips.Count() > 0)
                    {
                        var item = this.Result.First() as SS_ScripModel;

                        // A first row without scripData yields an empty list.
                        if (item != null && item.scripData != null)
                        {
                            MarketWatchItem mkw = new MarketWatchItem();
                            mkw.ScripCode = item.scripData.ScripCode;
                            mkw.Exchange = ModulesToExchange.GetModulesToExchange(item.scripData.Exchange);
                            mkw.Instrument = WatchlistManager.Instance.GetInstrumentByScripCode(item.scripData.ScripCode);
                            mkw.Symbol = item.scripData.Symbol;
                            this.tempMkt.Add(mkw);

                            rmitem.Add(mkw);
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
        /// Update ui result
        /// </summary>
        /// <param name="data">data</param>
        private void UpdateUI(object data)
        {
            // temp keeps the reference that UpdateUI started with, so the finally block works on
            // the same dictionary that was monitored.
            Dictionary<string, List<MarketWatchItem>> temp = this.marketWtachItem;
            bool mkstatus = false;

            try
            {
                // mkstatus is set by MonitorUtility.Monitor. The dictionary is cleared in the
                // finally block only if that call set it.
                MonitorUtility.Monitor(temp, ref mkstatus);
                if (this.marketWtachItem.Count() > 0)
                {
                    List<MarketWatchItem> tempMarketWatchItem = new List<MarketWatchItem>();
                    if (this.IsMoreClick)
                    {

                        // As in the currency module, the start is clamped at 0 and the loop stops
                        // at the dictionary's size.
                        for (int i = Math.Max(topvisiblerecord, 0); i < bottomVisiblerecord && i < this.marketWtachItem.Count; i++)
                        {
                            var item = this.marketWtachItem.ElementAt(i);
                            List<MarketWatchItem> gl = TryGetValueFromDictionary(ref item);

                            for (int j = 0; j < gl.Count; j++)
                            {
                                tempMarketWatchItem.Add(gl[j]);
                            }
                        }
                    }
                    else
                    {
                        // The loop stops at the smaller of the row count and the dictionary's
                        // size.
                        for (int i = 0; i < Math.Min(this.Result.Count, this.marketWtachItem.Count); i++)
                        {
                            // For example, three rows and five entries read entries 0, 1 and 2
                            // here.
                            var item = this.marketWtachItem.ElementAt(i);
                            List<MarketWatchItem> gl = TryGetValueFromDictionary(ref item);

                            for (int j = 0; j < gl.Count; j++)
                            {
                                tempMarketWatchItem.Add(gl[j]);
                            }
                        }
                    }
                    if (tempMarketWatchItem.Count > 0)
                    {
                        // The items of all selected entries go to RefreshUI in one call. The call
                        // is skipped when those entries hold no items.
                        RefreshUI(tempMarketWatchItem);
                    }
                }
            }
            finally
            {
                if (mkstatus)
                {
                    ClearDictionary(temp);
                }
            }
        }
    }
}
