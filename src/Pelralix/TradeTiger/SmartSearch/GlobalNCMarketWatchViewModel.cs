/*
 * Builds the global market watch panel of smart search. UpdateResult resets state and runs
 * FindResult, an exact InstrumentName match over MarketData.NSelect, with FindResultSuggestion as
 * a substring fallback when a scrip without an exchange has produced no rows. AddSearchResult adds
 * up to four non-derivative rows, records a MarketWatchItem for each in m_MarketWatchItem, and
 * requests the price feed for the items added in that call. GetDefaultScripModel and GetAllResult
 * each turn the first row into one item in the shared tempMkt list, and OnTickReceived copies
 * prices into rows by token.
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
    /// Globalncmarketwatchviewmodel class implementation
    /// </summary>
    internal partial class GlobalNCMarketWatchViewModel : INotifyPropertyChanged, IModule
    {
        /// <summary>
        /// Backing field for ScrollChanged, created once in the constructor.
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

        public GlobalNCMarketWatchViewModel()
        {
            this.result = new ObservableCollection<ISearchResult>();
            this.tempMkt = new List<MarketWatchItem>();
            // Unlike tempMkt, m_MarketWatchItem is created only by UpdateResult, so
            // AddSearchResult depends on a search having started first.
            this.ScrollChanged = new RelayCommand<Microsoft.Expression.Interactivity.Core.ScrollChangedEventArgs>(OnScrollChanged);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Visible row bounds, reset to 0 at the start of each search.
        /// </summary>
        private int topVisibleRows = 0;
        private int bottomVisibleRows = 0;

        /// <summary>
        /// Gets or sets m_MarketWatchItem
        /// </summary>
        private List<MarketWatchItem> m_MarketWatchItem;

        /// <summary>
        /// Header for passport icon
        /// </summary>
        public string Header
        {
            get { return SSResource.GlobalMarketWatch; }
        }

        /// <summary>
        /// Gets Module name
        /// </summary>
        public SS_Modules ModuleName
        {
            get
            {
                return SS_Modules.GLOBALMARKETWATCH;
            }
        }

        /// <summary>
        /// Gets priority
        /// </summary>
        public int Priority
        {
            get
            {
                return (int)ModulePriority.GLOBALMARKETWATCH;
            }
        }

        private ObservableCollection<ISearchResult> result;

        /// <summary>
        /// Gets result
        /// </summary>
        public ObservableCollection<ISearchResult> Result
        {
            get
            {
                return result;
            }
        }

        private ISearchResult selectedItem;

        /// <summary>
        /// Gets or sets SelectedItem
        /// </summary>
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
                // When modules and rows both exist, the module-name match flag shows the panel
                // first. Otherwise the listed modules decide. With no InputData, any row shows the
                // panel; for example, two rows and null input give Visible.
                if (this.InputData != null)
                {
                    var module = SS_Modules.NONE;
                    if (this.InputData.Modules.Count() > 0 && this.Result.Count > 0)
                    {
                        module = this.InputData.Modules.First().ModuleName;
                        if (this.IsScripMatchedWithModuleName == true)
                        {
                            return Visibility.Visible;
                        }

                    }

                    if (this.Result.Count > 0)
                    {
                        // As in the other market watch modules, GLOBALMARKETWATCH and
                        // LOCALMARKETWATCH are in this list; CHART runs the search but does not
                        // show the panel.
                        if (this.InputData.IsFocusedModule || module == SS_Modules.MARKETDEPTH || module == SS_Modules.MARKETWATCH || module == SS_Modules.LOCALMARKETWATCH || module == SS_Modules.GLOBALMARKETWATCH || module == SS_Modules.NEWORDER)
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
                return Visibility.Collapsed;
            }
        }

        private bool isMoreClick;

        /// <summary>
        /// Gets or sets a value indicating whether IsMoreClick
        /// </summary>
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

                // The "more" text is recomputed only when a scroll handler is registered. The flag
                // does not lift the four-row cap in AddSearchResult, which always applies here.
                if (SSUtility.OnScrollVisibility != null)
                {
                    this.IsMoreTextVisible = this.CheckIfMoreTextRequired();
                }
            }
        }

        private Visibility isMoreTextVisible;

        /// <summary>
        /// Gets or sets IsMoreTextVisible
        /// </summary>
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

        /// <summary>
        /// One-shot timer armed by AddSearchResult for CASH rows, firing
        /// RemovingInvalidMarketDepthScrip after 2000 ms.
        /// </summary>
        private Timer invalidScripTimer;

        /// <summary>
        /// Gets or sets a value indicating whether IsScripMachedWithModuleName
        /// </summary>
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
        /// <summary>
        /// Gets or sets Input data
        /// </summary>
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

        /// <summary>
        /// Gets a value indicating whether IsNoRecordsFound
        /// </summary>
        public bool IsNoRecordsFound
        {
            get
            {
                return false;
            }
        }

        private bool isScrollVisible;

        /// <summary>
        /// Gets or sets a value indicating whether IsScrollVisible
        /// </summary>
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
                // Called before the list is replaced, so it acts on the previous search's items.
                this.ClearMarketWatchItem();
                this.m_MarketWatchItem = new List<MarketWatchItem>();
                this.IsScripMatchedWithModuleName = false;
                this.Result.Clear();
                this.tempMkt.Clear();
                this.InputData = data;
                this.IsMoreTextVisible = Visibility.Collapsed;
                // Scrolling is hidden until AddSearchResult reaches four rows again.
                this.IsScrollVisible = false;
                SS_Modules module = SS_Modules.NONE;
                topVisibleRows = 0;
                bottomVisibleRows = 0;
                if (data.Modules.Count() > 0)
                {
                    module = data.Modules.First().ModuleName;
                }
                if (data.IsFocusedModule || data.Modules.Count() == 0 || module == SS_Modules.MARKETDEPTH || module == SS_Modules.MARKETWATCH || module == SS_Modules.LOCALMARKETWATCH || module == SS_Modules.GLOBALMARKETWATCH || module == SS_Modules.NEWORDER || module == SS_Modules.CHART)
                {
                    if (data.Scrips.Count > 0)
                    {
                        foreach (ScripDetail sd in data.Scrips)
                        {
                            // A scrip without an exchange tries the exact match, then the
                            // substring suggestion only if no row exists at all. A later scrip
                            // gets no suggestion once an earlier one has produced rows.
                            if (sd.Exchange == null)
                            {
                                this.FindResult(sd);
                                if (this.Result.Count == 0)
                                {
                                    this.FindResultSuggestion(sd);
                                }
                            }
                            else if (sd.HasValue == true)
                            {
                                this.FindResult(sd);
                            }
                        }
                    }
                    else
                    {
                  

                        // Raw text is trimmed but not upper-cased here, whereas
                        // FindResultSuggestion upper-cases its text.
                        ScripDetail sd = new ScripDetail() { Symbol = StringUtility.TrimStartEnd(data.RawText) };
                        this.FindResult(sd);
                    }
                }
                //If input is valid but Scrip is empty - MarketWatch or scrip panel
                else if (data.Modules.Count() > 0)
                {
                    if (data.Scrips.Count == 0)
                    {
                        string text = this.GetCurrentText();
                        // Only null stops the search, so an empty current text is still searched.
                        if (text != null)
                        {
                            ScripDetail sd = new ScripDetail()
                            {
                                Symbol = text
                            };
                            this.FindResult(sd);
                            this.IsScripMatchedWithModuleName = true;
                        }
                    }
                }

                // The parameter only shows the "more" text and leaves IsMoreClick unchanged.
                if (isMoreClick)
                {
                    this.IsMoreTextVisible = Visibility.Visible;
                }

                this.RaisePropertyChanged("Result");
            }
            catch (Exception ex)
            {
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
                // The query is deferred, so it is evaluated once by Count and again when
                // AddSearchResult enumerates it.
                var sm = from s in MarketData.NSelect
                         where s.InstrumentName.Equals(sd.Symbol)
                         orderby s.InstrumentName descending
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
        /// To display related search data 
        /// </summary>
        /// <param name="sd"></param>
        private void FindResultSuggestion(ScripDetail sd)
        {
            try
            {
                // The symbol is upper-cased and matched as a substring, so for example "nif" finds
                // every name containing "NIF", listed in ascending name order. A null Symbol
                // throws here, and the exception is logged.
                string data = sd.Symbol.ToUpper();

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
        /// AddSearchResult for passport panel
        /// </summary>
        /// <param name="sm">Scrips found</param>
        private void AddSearchResult(IQueryable<SmartSearchMemory> sm)
        {
            try
            {
                // Counts the items from earlier calls in the same search. For example, two items
                // from the exact pass plus two new ones give GetRange(2, 2) below.
                int firstNewItem = m_MarketWatchItem.Count;
                foreach (var scrip in sm)
                {
                    // break rather than return, so the feed request below still runs for rows
                    // already added.
                    if (this.Result.Count == 4)
                    {
                        this.IsScrollVisible = true;
                        break;
                    }
                    if (scrip.Exchange != Constants.ExCode.nseFO && scrip.Exchange != Constants.ExCode.bseFO) //hide derivative from result
                    {
                        // Deduplicates by InstrumentName across the exact and suggestion passes.
                        if (!this.Result.Any(s => ((SS_ScripModel)s).InstrumentName == scrip.InstrumentName))
                        {
                            SS_ScripModel m = new SS_ScripModel()
                            {
                                LTP = scrip.Ltp,
                                Exchange = ModulesToExchange.GetModulesToExchange(scrip.Exchange).ToString(),
                                InstrumentName = scrip.InstrumentName,
                                ScripCode = scrip.Token,
                                ModuleType = SS_ModuleType.GlobalMarketWatch,
                            };

                            this.Result.Add(m);


                            // Each new row's item is kept, and the rows added in this call reach
                            // the price feed request below.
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
                            if (m.UserLtpText == Constants.invalidLTPValue && (instrumentName.Contains(Instruments.Nifty.ToString()) ||
                                instrumentName.Contains(Instruments.BankNifty.ToString()) ||
                                scrip.Instrument != Constants.Instrument.OPTIDX))

                            {
                                // Each qualifying CASH row replaces invalidScripTimer with a new
                                // 2000 ms one-shot timer. Change(1, Timeout.Infinite) makes
                                // timerMarketWatch fire once after 1 ms, with no repeat.
                                if (scrip.Instrument == Constants.Instrument.CASH)
                                {
                                    TimerCallback tmMarketwatch = RemovingInvalidMarketDepthScrip;
                                    // The timer is kept in a field so it is not collected
                                    // before it fires.
                                    this.invalidScripTimer = new Timer(tmMarketwatch, null, 2000, Timeout.Infinite);
                                    //if the data is valid resetting time
                                    this.timerMarketWatch.Change(1, Timeout.Infinite);
                                }
                            }
                        }
                    }
                }
                if (m_MarketWatchItem.Count > firstNewItem)
                {
                    // Only the items for rows added in this call are requested.
                    Prices.ProcessPrice.Instance.RequestPriceAddfeed(m_MarketWatchItem.GetRange(firstNewItem, m_MarketWatchItem.Count - firstNewItem));
                }
            }
            catch (Exception ex)
            {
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
            try
            {
                // Returns the shared tempMkt instance with at most one item, built from the first
                // row, and only when the input has parsed scrips. InputData must be set whenever
                // rows exist.
                this.tempMkt.Clear();

                if (this.Result.Count() > 0)
                {
                    if (this.InputData.Scrips.Count() > 0)
                    {
                        var item = this.Result.First() as SS_ScripModel;

                        if (item != null)
                        {
                            this.tempMkt.Add
                                (
                                  new MarketWatchItem()

                                  {
                                      LTP = item.LTP,
                                      Instrument = this.GetInstrumentFromLTPType(item),
                                      Exchange = item.Exchange,
                                      Symbol = item.ScripCode,

                                  });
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

        private List<MarketWatchItem> tempMkt;

        /// <summary>
        /// GetAllResult for Passport
        /// </summary>
        /// <returns></returns>
        public List<MarketWatchItem> GetAllResult()
        {
            try
            {
                // Returns at most one item, built from the first row whether or not scrips were
                // parsed. The row's LTP goes into DerLTP, and Change is added. Clearing the same
                // tempMkt list also empties what GetDefaultScripModel returned.
                this.tempMkt.Clear();

                if (this.Result.Count() > 0)
                {
                    if (this.Result.Count() > 0)
                    {
                        var item = this.Result.First() as SS_ScripModel;

                        if (item != null)
                        {
                            this.tempMkt.Add(
                                new MarketWatchItem()
                                {
                                    DerLTP = item.LTP,
                                    Change = item.Change,
                                    Instrument = this.GetInstrumentFromLTPType(item),
                                    Exchange = item.Exchange,
                                    Symbol = item.ScripCode,

                                });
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
        /// Apply ltp tick on passport items
        /// </summary>
        /// <param name="data"></param>
        public void OnTickReceived(Tick data)
        {
            // Rows are matched by token alone, whatever the tick's exchange, and only the first
            // match is updated. This method has no try/catch, so a row that is not an
            // SS_ScripModel throws to the caller.
            var item = this.Result.Where(s => ((SS_ScripModel)s).ScripCode == data.Token).FirstOrDefault() as SS_ScripModel;
            if (item != null)
            {
                item.LTP = data.Ltp;
                item.ForeColor = data.BsDiff;
            }
        }
    }
}
