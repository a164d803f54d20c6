/*
 * Searches MarketData.NSelect for the predefined market watch module of the quick-search panel and
 * shows up to four rows, or more once "more" is clicked. UpdateResult resets state and sends each
 * parsed scrip, the raw text or the current text to the exact name match in FindResult. For parsed
 * scrips, a substring match in FindResultSuggestion follows while no row exists. AddSearchResult
 * builds rows with the store's price and change, collects a market watch item for each new row,
 * requests a price feed for them, and starts a 2-second one-shot timer for cash scrips that show
 * the invalid LTP text. GetDefaultScripModel hands the first row on as one market watch item.
 */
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

namespace Pelralix.TradeTiger.SmartSearch
{
    /// <summary>
    /// Predefinedmarketwatchviewmodel class implementation
    /// </summary>
    internal partial class PredefinedMarketWatchViewModel : INotifyPropertyChanged, IModule
    {
        /// <summary>
        /// Backing field for ScrollChanged. The constructor sets it to a command that calls
        /// OnScrollChanged.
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
        /// Builds the row collection and the handed-out list and wires ScrollChanged. No timer
        /// starts here.
        /// </summary>
        public PredefinedMarketWatchViewModel()
        {
            this.result = new ObservableCollection<ISearchResult>();
            this.tempMkt = new List<MarketWatchItem>();
            this.ScrollChanged = new RelayCommand<Microsoft.Expression.Interactivity.Core.ScrollChangedEventArgs>(OnScrollChanged);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notifies on the calling thread. With no subscriber nothing happens.
        /// </summary>
        public void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Items for the new rows of the latest AddSearchResult call that added any. It is null
        /// until a first row is added, and a call that adds nothing leaves the earlier list in
        /// place.
        /// </summary>
        private List<MarketWatchItem> m_MarketWatchItem;

        /// <summary>
        /// Holds the most recent one-shot timer. Each qualifying cash scrip replaces it with a new
        /// one.
        /// </summary>
        private Timer invalidScripTimer;

        public string Header
        {
            get
            {
                return SSResource.PredefinedMarketWatch;
            }
        }

        public SS_Modules ModuleName
        {
            get
            {
                return SS_Modules.PREDEFINEDMARKETWATCH;
            }
        }

        public int Priority
        {
            get
            {
                return (int)ModulePriority.PREDEFINEDMARKETWATCH;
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
                // InputData is null before the first UpdateResult call, so nothing shows until a
                // search has run.
                if (this.InputData != null)
                {
                    if (this.InputData.Modules.Count() > 0)
                    {
                        var module = this.InputData.Modules.First().ModuleName;
                        if (this.Result.Count > 0)
                        {
                            // Any rows show the panel when a focused module or one of these market
                            // modules leads the input.
                            if (this.InputData.IsFocusedModule || module == SS_Modules.MARKETDEPTH || module == SS_Modules.MARKETWATCH || module == SS_Modules.NEWORDER || module == SS_Modules.GLOBALMARKETWATCH || module == SS_Modules.PREDEFINEDMARKETWATCH || module == SS_Modules.LOCALMARKETWATCH)
                            {
                                return Visibility.Visible;
                            }
                        }
                        // Other leading modules need rows that UpdateResult found through the
                        // current text.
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
                        // With no modules in the input, any row shows the panel.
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
                // The more text and the scroll listener are updated only when a listener is
                // attached. Otherwise setting this changes just the flag and raises its notice.
                if (SSUtility.OnScrollVisibility != null)
                {
                    this.IsMoreTextVisible = this.CheckIfMoreTextRequired();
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
                // Returns false for every input.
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
                // Refresh entries, rows and handed-out items from the last query are cleared
                // before anything is searched.
                this.ClearMarketWatchItem();
                this.IsScripMatchedWithModuleName = false;
                this.Result.Clear();
                this.tempMkt.Clear();
                this.InputData = data;
                this.IsMoreTextVisible = Visibility.Collapsed;
                this.IsScrollVisible = false;
                // module stays NONE when the input lists no modules, and that case is routed to
                // the direct search below.
                SS_Modules module = SS_Modules.NONE;
                // These refer to fields declared in another part of this partial class.
                topvisiblerecord = 0;
                bottomVisiblerecord = 0;
                if (data.Modules.Count() > 0)
                {
                    module = data.Modules.First().ModuleName;
                }
                // With no modules, a focused module, or one of these modules leading, the input
                // itself is searched. Any other leading module uses the current text.
                if (data.IsFocusedModule || data.Modules.Count() == 0 || module == SS_Modules.MARKETDEPTH || module == SS_Modules.MARKETWATCH || module == SS_Modules.LOCALMARKETWATCH || module == SS_Modules.GLOBALMARKETWATCH || module == SS_Modules.NEWORDER || module == SS_Modules.CHART)
                {
                    if (data.Scrips.Count > 0)
                    {
                        foreach (ScripDetail sd in data.Scrips)
                        {
                            // Rows from earlier scrips stay, so they count toward the four-row
                            // limit and the duplicate check in AddSearchResult.
                            this.FindResult(sd);
                            // The suggestion search runs only while no row has been found at all.
                            // A symbol of length 0 skips it, and a null symbol throws, which is
                            // logged.
                            if (this.Result.Count == 0)
                            {
                                // The symbol is trimmed before the substring search.
                                if (sd.Symbol.Length > 0)
                                {
                                    ScripDetail suggestedScrip = new ScripDetail()
                                    {
                                        Symbol = StringUtility.TrimStartEnd(sd.Symbol)
                                    };
                                    FindResultSuggestion(suggestedScrip);
                                }
                            }
                        }
                    }
                    else
                    {
                        // The raw text is trimmed but gets no suggestion fallback, so text without
                        // an exact name match gives no rows.
                        ScripDetail sd = new ScripDetail() { Symbol = StringUtility.TrimStartEnd(data.RawText) };
                        this.FindResult(sd);
                    }
                }
                //If input is valid but Scrip is empty - MarketWatch or scrip panel
                else if (data.Modules.Count() > 0)
                {
                    if (data.Scrips.Count == 0)
                    {
                        // The current text is searched as it is, without trimming or upper-casing.
                        string text = this.GetCurrentText();
                        if (!string.IsNullOrWhiteSpace(text))
                        {
                            ScripDetail sd = new ScripDetail()
                            {
                                Symbol = text
                            };
                            this.FindResult(sd);
                            // IsVisible reads this flag to show rows for a leading module outside
                            // its list.
                            this.IsScripMatchedWithModuleName = true;
                        }
                    }
                }
                
                // A "more" request shows the more text and overrides the Collapsed value set
                // above.
                if (isMoreClick)
                {
                    this.IsMoreTextVisible = Visibility.Visible;
                }

                this.RaisePropertyChanged("Result");
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed. Rows and feed requests made before the
                // exception stay.
                SSLog.Log(MethodBase.GetCurrentMethod().DeclaringType.Name + ex.StackTrace, LogType.Exception);
            }
        }

        /// <summary>
        /// Find Result
        /// </summary>
        /// <param name="sd">Scrip Detail</param>
        private void FindResult(ScripDetail sd)
        {
            try
            {
                // An exact, untrimmed name match. Parsed scrip symbols reach this method
                // unchanged.
                var sm = from s in MarketData.NSelect
                         where s.InstrumentName.Equals(sd.Symbol)
                         orderby s.InstrumentName descending
                         select s;

                // Count() runs the deferred query, and AddSearchResult runs it again while
                // enumerating.
                if (sm.Count() > 0)
                {
                    // At exactly four rows the call still proceeds, and AddSearchResult then stops
                    // at its first match unless "more" is active. Above four rows nothing is
                    // added.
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

        private void FindResultSuggestion(ScripDetail sd)
        {
            try
            {
                // The symbol is upper-cased for the substring match. UpdateResult has already
                // trimmed it.
                string data = sd.Symbol.ToUpper();

                // The ordering by name decides which matches reach the free slots first.
                var sm = from s in MarketData.NSelect
                         where s.InstrumentName.Contains(data)
                         orderby s.InstrumentName
                         select s;

                if (sm.Count() > 0)
                {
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
        /// AddSearchResult
        /// </summary>
        /// <param name="sm">Scrip memory</param>
        private void AddSearchResult(IQueryable<SmartSearchMemory> sm)
        {
            try
            {
                // rowsBefore is the row count on entry. It marks this call's first new row, where
                // m_MarketWatchItem is replaced, and at the end it shows whether any row was
                // added. For example, with two rows on entry, the third row starts a new list and
                // the fourth row joins it.
                int rowsBefore = this.Result.Count;
                // Enumerating sm runs the query against the store. Each match is checked against
                // the limit before it is filtered, so once four rows exist even a derivative match
                // triggers the break.
                foreach (var scrip in sm)
                {
                    // At four rows adding stops unless "more" was clicked, and the scroll flag is
                    // not set here.
                    if (this.Result.Count == 4)
                    {
                        if (this.IsMoreClick == false)
                        {
                            break;
                        }
                    }

                    if (scrip.Exchange != Constants.ExCode.nseFO && scrip.Exchange != Constants.ExCode.bseFO) //hide derivative from result
                    {
                        // Rows are unique by InstrumentName across calls. The cast assumes every
                        // row is an SS_ScripModel, and any other type throws, which is logged.
                        if (!this.Result.Any(s => ((SS_ScripModel)s).InstrumentName == scrip.InstrumentName))
                        {
                            // LTP and Change are copied straight from the store, so each row
                            // starts with the store's price and change.
                            SS_ScripModel m = new SS_ScripModel()
                            {
                                LTP = scrip.Ltp,
                                Exchange = ModulesToExchange.GetModulesToExchange(scrip.Exchange).ToString(),
                                InstrumentName = scrip.InstrumentName,
                                ScripCode = scrip.Token,
                                Change = scrip.Change,
                                ModuleType = SS_ModuleType.PredefinedMarketWatch,
                            };
                            // The row is added before its market watch item, so the rowsBefore + 1
                            // test below already counts it.
                            this.Result.Add(m);


                            // The list is replaced at the first new row of this call, so the price
                            // feed request covers every scrip added here.
                            if (this.Result.Count == rowsBefore + 1)
                            {
                                // The list is replaced rather than cleared, so a list handed to an
                                // earlier feed request is left unchanged.
                                m_MarketWatchItem = new List<MarketWatchItem>();
                            }
                            // Each item copies the quote fields of the same store entry. Its
                            // Symbol takes the store's scrip field, and its ScripCode takes the
                            // token.
                            m_MarketWatchItem.Add(new MarketWatchItem()
                            {
                                LTP = scrip.Ltp,
                                Change = scrip.Change,
                                DisplayInstrumentName = scrip.InstrumentName,
                                PreOpen = scrip.PreOpen,
                                ScripCode = scrip.Token,
                                Instrument = scrip.Instrument,
                                Exchange = scrip.Exchange,
                                Symbol = scrip.scrip,
                                Bid = scrip.Bid,
                                Ask = scrip.Ask,
                                Volume = scrip.Volume,
                                Close = scrip.Close,
                            });

                            //The below condition is to remove Indices scrip and its derivative after 2 seconds,
                            //as NCFO is not available for weekly Index Options
                            //first of all, check if scrip search result contains "NIFTY" or "BANKNIFTY"(Because, both have weekly Index Options)
                            
                            string instrumentName = scrip.InstrumentName.ToUpper();
                            // UserLtpText is read right after the row is built from the store's
                            // LTP, and the name has been upper-cased before the index-name checks.
                            if (m.UserLtpText == Constants.invalidLTPValue && (instrumentName.Contains(Instruments.Nifty.ToString()) ||
                                instrumentName.Contains(Instruments.BankNifty.ToString()) ||
                                scrip.Instrument != Constants.Instrument.OPTIDX))

                            {
                                if (scrip.Instrument == Constants.Instrument.CASH)
                                {
                                    TimerCallback tmMarketwatch = RemovingInvalidMarketDepthScrip;
                                    // The one-shot 2-second timer runs
                                    // RemovingInvalidMarketDepthScrip only for cash scrips with
                                    // the invalid LTP text. The timer is kept in a field so it
                                    // is not collected before it fires.
                                    this.invalidScripTimer = new Timer(tmMarketwatch, null, 2000, Timeout.Infinite);
                                    //if the data is valid resetting time
                                    this.timerMarketWatch.Change(1, Timeout.Infinite);
                                }
                            }
                        }
                       
                    }
                }

                // Only a call that added rows requests their feed.
                if (this.Result.Count > rowsBefore)
                {
                    // One request per call carries every item built in that call. A break at four
                    // rows still sends the items added before it.
                    Prices.ProcessPrice.Instance.RequestPriceAddfeed(m_MarketWatchItem);
                }
            
            }
            catch (Exception ex)
            {
                // An exception skips the feed request, so rows already added in this call get no
                // request.
                SSLog.Log(MethodBase.GetCurrentMethod().DeclaringType.Name + ex.StackTrace, LogType.Exception);
            }
        }

        /// <summary>
        /// Remove selected item from result
        /// </summary>
        /// <param name="item"></param>
        public void RemoveSelectedItemFromResult(object item)
        {
            try
            {
                if (item != null)
                {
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
            // Returns the shared tempMkt list itself after clearing it, so each call replaces what
            // the previous caller received.
            try
            {
                this.tempMkt.Clear();

                if (this.Result.Count() > 0)
                {
                    // Rows found from the raw or current text are never handed on, because those
                    // inputs have no parsed scrips.
                    if (this.InputData.Scrips.Count() > 0)
                    {
                        // Only the first row is handed on, and only when the input had parsed
                        // scrips.
                        var item = this.Result.First() as SS_ScripModel;

                        if (item != null)
                        {
                            // Symbol takes the row's ScripCode, which AddSearchResult set to the
                            // store token. The instrument is derived from the row by
                            // GetInstrumentFromLTPType.
                            this.tempMkt.Add
                                (
                                  new MarketWatchItem()
                                  {
                                      LTP = item.LTP,
                                      Instrument = this.GetInstrumentFromLTPType(item),
                                      Exchange = item.Exchange,
                                      Symbol = item.ScripCode
                                  }
                                );
                        }
                    }
                }
                return this.tempMkt;
            }
            catch (Exception ex)
            {
                SSLog.Log(MethodBase.GetCurrentMethod().DeclaringType.Name + ex.StackTrace, LogType.Exception);
                // On failure the list is returned as far as it was filled, which may be empty.
                return this.tempMkt;
            }
        }
    }
}
