/*
 * Builds the panels of a smart-search result from parsed search input and then keeps their prices
 * current as market ticks arrive. GetSearchObject empties the shared lists and routes each
 * recognized or unrecognized word to IdentifyCashScrip and IdentifyEquityScrip. These look the
 * word up in the NC, BC and NF scrip masters and pass matches to the panel builders, which queue
 * scrips in _temp for a single subscription at the end. BindTickstoSearchObject then matches each
 * tick to a panel by exchange and scrip code. For option searches by money type, it waits for the
 * underlying future's tick, calls SearchResult to pick strikes around that price and replaces the
 * placeholder panel with option panels. _SearchOptions carries pending requests from the search to
 * those ticks.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Tools.SSConstants;
using System.Collections.ObjectModel;
using System.Linq;
using Pelralix.TradeTiger.Tools;
using C = Pelralix.TradeTiger.Global.GeneralFunctions;

namespace Pelralix.TradeTiger.Tools
{
    /// <summary>
    /// Acts as the bindable model of the search panel. The view reads Result, IsMoreTextVisible,
    /// IsVisible and VisibleColumns, and PropertyChanged is raised by hand through
    /// NotifyPropertyChanged for all of them except Result, which notifies through
    /// ObservableCollection itself.
    /// </summary>
    class SmartSearch : TradeBase, System.ComponentModel.INotifyPropertyChanged
    {
        #region Constructor
        /// <summary>
        /// Only _result needs the constructor; the other lists come from their field initializers,
        /// and the static _temp is created once for the type.
        /// </summary>
        public SmartSearch()
        {
            // The collection is created once and afterwards only cleared, so the view stays bound
            // to the same instance across searches; every panel this class adds is a Scrip, which
            // the (Scrip) casts throughout rely on.
            _result = new ObservableCollection<AbstractTradePanel>();
        }
        #endregion

        #region  _SearchOptions, _searchedscrips, _temp declaration
        /// <summary>
        /// Pending option requests, matched to ticks by their Scrip code; only the NF branch of
        /// IdentifyEquityScrip clears it, and BindTickstoSearchObject removes entries as ticks
        /// arrive, so an entry whose tick never comes stays until the next NF search.
        /// </summary>
        private List<SS_Options> _SearchOptions = new List<SS_Options>();
        /// <summary>
        /// Market-watch items recorded for the searched scrips and exposed by GetSearchedScrips;
        /// cleared at the start of each GetSearchObject and appended to without any duplicate
        /// check.
        /// </summary>
        List<MarketWatchItem> _searchedscrips = new List<MarketWatchItem>();

        /// <summary>
        /// Batch of items waiting to be passed to C.SubscribeScrips; being static, it is shared by
        /// every SmartSearch instance, and both GetSearchObject and BindTickstoSearchObject clear
        /// it before refilling it.
        /// </summary>
        private static List<MarketWatchItem> _temp = new List<MarketWatchItem>();

        #endregion

        #region Events

        ///  <summary>
        /// Notifies the form that a particular value has been changed. 
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        #endregion
        #region INotifyPropertyChanged Members
        /// <summary>
        /// Fixed panel title from ConstantPanelStrings; it never changes, so no notification is
        /// raised for it.
        /// </summary>
        public string Header { get { return ConstantPanelStrings.SEARCH; } }

        /// <summary>
        /// Notifies the form for  binding changes. 
        /// </summary>
        /// <param name="info"></param>
        public void NotifyPropertyChanged(string info)
        {
            // With no subscriber attached, the event field is null and nothing is raised.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(info));
            }
        }
        #endregion

        #region Private Members

        #region Object of Collection Class

        //_result object for the trading panels
        private ObservableCollection<AbstractTradePanel> _result;
        /// <summary>
        /// Backing field for IsMoreTextVisible; the default of the Visibility enum is Visible, so
        /// the label counts as visible until the first search collapses it.
        /// </summary>
        private Visibility _visibility;
        /// <summary>
        /// Backing field for VisibleColumns; the NC, BC and NF branches and SearchResult each
        /// overwrite it, so the last lookup that matched decides which columns the view shows.
        /// </summary>
        SS_ColumnType _visibleColumns;
        #endregion

        #endregion

        #region Public Properties

        /// <summary>
        /// ObservableCollection for trading panels
        /// </summary>
        public ObservableCollection<AbstractTradePanel> Result
        {
            get
            {
                return _result;
            }
        }

        /// <summary>
        /// Property for Visibility of More Text Label      
        /// </summary>
        public Visibility IsMoreTextVisible
        {
            get
            {
                return _visibility;
            }
            set
            {
                _visibility = value;
                // PropertyChanged is raised on every set, even when the value is unchanged.
                this.NotifyPropertyChanged("IsMoreTextVisible");
            }
        }
        /// <summary>
        /// Property for Visibility of search panel     
        /// </summary>
        public Visibility IsVisible
        {
            get
            {
                // Computed from Result.Count with no backing field; its notification is raised
                // only at the end of GetSearchObject, so panels added or removed later by tick
                // handling do not refresh it on their own.
                return (this.Result.Count == 0) ? Visibility.Collapsed : Visibility.Visible;               
            }
        }

        /// <summary>
        /// Property for getting /setting the visible columns     
        /// </summary>
        public SS_ColumnType VisibleColumns
        {
            get
            {
                return _visibleColumns;
            }
            set
            {
                _visibleColumns = value;
                // Raised on every set, including repeated sets to the same column type during one
                // search.
                this.NotifyPropertyChanged("VisibleColumns");
            }
        }

        public List<AccountHolding> CheckHoldingsAvailable(string scrip)
        {
            var lst = new List<AccountHolding>();
            return lst;
        }

        /// <summary>
        /// Returns the scrips collected by the search
        /// </summary>
        public List<MarketWatchItem> GetSearchedScrips()
        {
            // Returns the live list rather than a copy, so the caller sees it cleared and refilled
            // by the next GetSearchObject.
            try
            {
                return _searchedscrips;
            }
            catch (Exception ex)
            {
                GlobalLogger.LogWrite(GeneralEvents.Reference, "SmartSearch.GetSearchedScrips", ex.Message + "==>" + ex.StackTrace);
                return _searchedscrips;
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Search the Recognized words and shows the valid trading panels
        /// <param name="searchInput"></param>
        /// <param name="IsFirstTime"></param>
        /// </summary>
        public void GetSearchObject(SmartSearchInput searchInput, bool IsFirstTime)
        {
            try
            {
                //Clearing _temp & _searchedscrips list for each Search
                _temp.Clear();
                _searchedscrips.Clear();

                //Clearing _result for each Search
                _result.Clear();

                //Hiding MoreTextLabel during each search
                IsMoreTextVisible = Visibility.Collapsed;

                // The search runs only when no module is named or the first module is a
                // market-watch or market-depth view; for any other first module, the lists are
                // just emptied and IsVisible reports Collapsed.
                if (searchInput.Module.Count == 0 || searchInput.Module[0] == SS_Modules.MARKETDEPTH || searchInput.Module[0] == SS_Modules.MARKETWATCH ||
                    searchInput.Module[0] == SS_Modules.GLOBALMARKETWATCH || searchInput.Module[0] == SS_Modules.LOCALMARKETWATCH || searchInput.Module[0] == SS_Modules.PREDEFINEDMARKETWATCH)
                {
                    //Check count of recognized words
                    if (searchInput.Scrips.Count > 0)
                    {
                        //Loop for each recognized words
                        foreach (ScripDetail scrip in searchInput.Scrips)
                        {
                            //Check for scrip type
                            if (scrip.InstrumentType == null)
                            {
                                //Its an equity scrip
                                int countBefore = _result.Count;
                                // Adds the combined panel for an exact NC or BC symbol match
                                // first, then the fuzzy match, run by IdentifyEquityScrip with a
                                // null exchange, adds further candidates; the panel builders skip
                                // a scrip whose code already has a panel, so the exact match is
                                // not built twice.
                                IdentifyCashScrip(scrip.ScripName.Trim());
                                IdentifyEquityScrip(IsFirstTime, scrip, searchInput.RawText, null, false);

                                // This tests only panels added for this word. With no
                                // InstrumentType the recorded item defaults to NC.
                                if (_result.Count > countBefore)
                                {
                                    // A recognized word may carry no ScripCode, in which case
                                    // AddToSearchedScrips resolves the code from the upper-cased
                                    // name.
                                    AddToSearchedScrips(scrip, false);
                                }
                            }
                            else if (scrip.InstrumentType == "NC" || scrip.InstrumentType == "BC" || scrip.InstrumentType == "NF")
                            {
                                // An explicit exchange makes the lookup exact in that exchange's
                                // master, and IsExchange true makes the builders record what they
                                // add in _searchedscrips and leave out counterparts from other
                                // exchanges.
                                IdentifyEquityScrip(IsFirstTime, scrip, searchInput.RawText, scrip.InstrumentType, true);
                            }
                        }
                    }

                    //Check for unrecognized scrips
                    if (searchInput.UnrecognizedWords.Count > 0)
                    {
                        //Loop for each unrecognized words
                        foreach (string unrecognizedWord in searchInput.UnrecognizedWords)
                        {
                            // Unrecognized words go only through the fuzzy match of the default
                            // branch, and with IsExchange false they are never recorded in
                            // _searchedscrips.
                            ScripDetail scrip = new ScripDetail();
                            scrip.ScripName = unrecognizedWord;
                            IdentifyEquityScrip(IsFirstTime, scrip, searchInput.RawText, null, false);
                        }
                    }

                    //Request for ticks for the scrips
                    if (_temp.Count > 0)
                    {
                        // One subscription covers every scrip queued for all words of this search;
                        // _temp has no duplicate check, so a scrip queued twice is passed twice.
                        C.SubscribeScrips(_temp);
                    }
                }

                // Panels are capped and the label shown only when IsFirstTime is false, so on a
                // first-time search the label stays collapsed.
                if (IsFirstTime)
                {
                    //Hide the more text label
                    IsMoreTextVisible = Visibility.Collapsed;
                }

                // Raised once after all panels are built, because IsVisible is computed from
                // Result.Count and has no setter that could raise it.
                NotifyPropertyChanged("IsVisible");
            }
            catch (Exception ex)
            {
                // A failure is logged and swallowed, leaving the panels and queued items built
                // before it; if it happens before C.SubscribeScrips, that partial batch is not
                // subscribed.
                GlobalLogger.LogWrite(GeneralEvents.Reference, "SmartSearch.GetSearchObject", ex.Message + "==>" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Identify the Equity Scrip
        /// <param name="IsFirstTime"></param>
        /// <param name="scrip"></param>
        /// <param name="rawText"></param>
        /// <param name="exchange"></param>
        /// <param name="IsExchange"></param>
        /// </summary>
        private void IdentifyEquityScrip(bool IsFirstTime, ScripDetail scrip, string rawText, string exchange, bool IsExchange)
        {
            try
            {
                // Only the first space-separated word is used as the underlying name for the
                // money-type future lookup, the option entries and the fuzzy search; for example
                // "ABC XYZ" gives "ABC".
                string[] scripNameElements = scrip.ScripName.Split(' ');
                ScripMaster derScrip;
                SS_ExpiryType expiry;

                // The exchange argument chooses the lookup: NC and BC match the exact symbol, NF
                // interprets the parsed option fields, and null or any other value runs the fuzzy
                // symbol search.
                switch (exchange)
                {
                    case "NC":
                        // The match is exact and case-sensitive on SC_Symbol, unlike
                        // IdentifyCashScrip, which upper-cases the name first.
                        CashScripMaster nseScrip = (from kvp in MarketData.NCScripmaster
                                                    where kvp.Value.SC_Symbol == scrip.ScripName
                                                    select kvp.Value).FirstOrDefault();
                        if (nseScrip != null)
                        {
                            // Uses the three-argument overload, which applies the four-panel cap
                            // and builds a panel for this exchange only.
                            CreateEquityScrip(nseScrip, IsFirstTime, IsExchange);

                            //Set initial columns
                            VisibleColumns = SS_ColumnType.NSE;

                            // Sorting applies to the collection view, not to the order of _result.
                            SortResult();
                        }
                        break;
                    case "BC":
                        CashScripMaster bseScrip = (from kvp in MarketData.BCScripmaster
                                                    where kvp.Value.SC_Symbol == scrip.ScripName
                                                    select kvp.Value).FirstOrDefault();
                        if (bseScrip != null)
                        {
                            CreateEquityScrip(bseScrip, IsFirstTime, IsExchange);

                            //Set initial columns
                            VisibleColumns = SS_ColumnType.BSE;

                            SortResult();
                        }
                        break;
                    case "NF":
                        // derScrip stays null in every sub-branch that builds its own panels, so
                        // the CreateEquityScrip call after the branches runs only for a single
                        // future or symbol match.
                        derScrip = null;

                        //Clear & Initialize options collection
                        _SearchOptions.Clear();

                        // A money type defers the choice of options: the matching future is found
                        // and subscribed now, and BindTickstoSearchObject picks the strikes once
                        // the future's price arrives.
                        if (scrip.SS_MoneyType != SS_MoneyType.NONE)
                        {
                            // An unspecified expiry defaults to NEAR, so a money-type search
                            // without an expiry looks up the future whose ETOs is NEAR.
                            expiry = scrip.SS_ExpiryType != SS_ExpiryType.NONE ? scrip.SS_ExpiryType : SS_ExpiryType.NEAR;

                            // A money type combined with FUT passes through this branch without
                            // adding an entry or a panel.
                            if (scrip.SS_OptionType != SS_OptionType.FUT)
                            {
                                // The future gives the price around which the options are searched
                                DerScripMaster future = (from kvp in MarketData.NFScripmaster
                                                         where kvp.Value.Name == scripNameElements[0] &&
                                                             kvp.Value.OptionType == SS_OptionType.FUT.ToString() &&
                                                             kvp.Value.ETOs == expiry.ToString()
                                                         select kvp.Value).FirstOrDefault();
                                if (future != null)
                                {
                                    // Add the scrip to Options collection
                                    _SearchOptions.Add(new SS_Options()
                                    {
                                        Scrip = future.ScripCode,
                                        Symbol = scripNameElements[0],
                                        Option = scrip.SS_OptionType,
                                        Expiry = expiry,
                                        Money = scrip.SS_MoneyType,
                                        IsFirstTime = IsFirstTime,
                                        IsExchange = IsExchange
                                    });

                                    //Create the first panel
                                    _result.Add(new Scrip()
                                    {
                                        Trading_Symbol = scripNameElements[0],
                                        NSEFO_Scripcode = future.ScripCode
                                    });

                                    //Request for ticks of the future
                                    List<MarketWatchItem> futureList = new List<MarketWatchItem>();
                                    // The future is subscribed directly, not through _temp,
                                    // because its tick must arrive before any option exists.
                                    // BindTickstoSearchObject recognises it by the entry added
                                    // above, which is the first in _SearchOptions because the list
                                    // was cleared at the top of this branch; that handler reads
                                    // _SearchOptions[0]. The placeholder panel has no Exchange or
                                    // ModuleType and is removed once options are found.
                                    MarketWatchItem futureItem = new MarketWatchItem();
                                    futureItem.Exchange = future.Exchange;
                                    futureItem.ScripCode = future.ScripCode;
                                    futureItem.SegmentCode = C.GetSegmentCode(future.Exchange);
                                    futureList.Add(futureItem);
                                    C.SubscribeScrips(futureList);
                                    futureList.Clear();
                                }
                            }
                        }
                        else if (scrip.SS_OptionType == SS_OptionType.FUT)
                        {
                            // For an explicit future, the whole ScripName, not its first word,
                            // must equal the master's Name, and the expiry again defaults to NEAR.
                            expiry = scrip.SS_ExpiryType != SS_ExpiryType.NONE ? scrip.SS_ExpiryType : SS_ExpiryType.NEAR;

                            derScrip = (from kvp in MarketData.NFScripmaster
                                        where kvp.Value.Name == scrip.ScripName &&
                                            kvp.Value.OptionType == scrip.SS_OptionType.ToString() &&
                                            kvp.Value.ETOs == expiry.ToString()
                                        select kvp.Value).FirstOrDefault();
                            if (derScrip != null)
                            {
                                VisibleColumns = SS_ColumnType.LTP;

                                // The entry has money type NONE, so on the future's first tick
                                // BindTickstoSearchObject only sets the panel's LTP and drops the
                                // entry, instead of running the at-the-money lookup.
                                _SearchOptions.Add(new SS_Options()
                                {
                                    Scrip = derScrip.ScripCode,
                                    Symbol = scripNameElements[0],
                                    Option = scrip.SS_OptionType,
                                    Money = scrip.SS_MoneyType,
                                    IsExchange = IsExchange
                                });
                            }
                        }
                        else if (!string.IsNullOrEmpty(scrip.Expiry))
                        {
                            // With both a date and a strike, every series of the name at that
                            // strike and date, calls and puts alike, becomes a candidate; the
                            // parsed Expiry is compared with the upper-cased ExpiryDate, so it
                            // must itself be upper case to match.
                            if (!string.IsNullOrEmpty(scrip.StrikePrice))
                            {
                                // Because of the && order, Convert.ToSingle runs only for entries
                                // whose name matches; a non-numeric strike therefore ends the
                                // lookup in the logged exception.
                                var strikeScrips = MarketData.NFScripmaster.Values
                                    .Where(x => x.Name == scrip.ScripName &&
                                        x.StrikePrice == Convert.ToSingle(scrip.StrikePrice) &&
                                        x.ExpiryDate.ToUpper() == scrip.Expiry)
                                    .OrderBy(x => x.SC_Symbol);

                                // Count() enumerates the deferred query, and the foreach and
                                // CreateScrips enumerate it again, so the filter runs three times
                                // over the master.
                                if (strikeScrips.Count() > 0)
                                {
                                    VisibleColumns = SS_ColumnType.LTP;

                                    foreach (DerScripMaster strikeScrip in strikeScrips)
                                    {
                                        // Each candidate gets an entry with money type NONE, so
                                        // its first CE or PE tick sets LTP on its panel and
                                        // removes the entry.
                                        _SearchOptions.Add(new SS_Options()
                                        {
                                            Scrip = strikeScrip.ScripCode,
                                            Symbol = strikeScrip.SC_Symbol,
                                            Option = scrip.SS_OptionType,
                                            Money = scrip.SS_MoneyType,
                                            IsExchange = IsExchange
                                        });
                                    }

                                    // CreateScrips applies the four-panel cap when IsFirstTime is
                                    // false, and for exchange searches it still records candidates
                                    // beyond the cap in _searchedscrips.
                                    CreateScrips(strikeScrips, IsFirstTime, IsExchange);
                                }
                            }
                            else
                            {
                                // Without a strike, the date selects the first future of that name
                                // and date, if there is one.
                                derScrip = (from kvp in MarketData.NFScripmaster
                                            where kvp.Value.Name == scrip.ScripName &&
                                                kvp.Value.OptionType == SS_OptionType.FUT.ToString() &&
                                                kvp.Value.ExpiryDate.ToUpper() == scrip.Expiry
                                            select kvp.Value).FirstOrDefault();
                                if (derScrip != null)
                                {
                                    VisibleColumns = SS_ColumnType.LTP;

                                    _SearchOptions.Add(new SS_Options()
                                    {
                                        Scrip = derScrip.ScripCode,
                                        Symbol = scripNameElements[0],
                                        Option = scrip.SS_OptionType,
                                        Money = scrip.SS_MoneyType,
                                        IsExchange = IsExchange
                                    });
                                }
                            }
                        }
                        else if (scrip.SS_ExpiryType != SS_ExpiryType.NONE)
                        {
                            expiry = scrip.SS_ExpiryType != SS_ExpiryType.NONE ? scrip.SS_ExpiryType : SS_ExpiryType.NEAR;
                            IEnumerable<ScripMaster> seriesScrips = null;

                            // CE and PE select one side of the series and NONE takes every option
                            // type.
                            switch (scrip.SS_OptionType)
                            {
                                case SS_OptionType.CE:
                                case SS_OptionType.PE:
                                    // Within one name, the rows run by expiry date parsed with
                                    // DateTime.Parse, then by strike, then by option type; a date
                                    // string it cannot parse ends the lookup in the catch.
                                    seriesScrips = MarketData.NFScripmaster.Values
                                        .Where(x => x.Name == scrip.ScripName &&
                                            x.ETOs == expiry.ToString() &&
                                            x.OptionType == scrip.SS_OptionType.ToString())
                                        .OrderBy(x => x.Name)
                                        .ThenBy(x => DateTime.Parse(x.ExpiryDate))
                                        .ThenBy(x => x.StrikePrice)
                                        .ThenBy(x => x.OptionType);
                                    break;
                                case SS_OptionType.NONE:
                                    seriesScrips = MarketData.NFScripmaster.Values
                                        .Where(x => x.Name == scrip.ScripName &&
                                            x.ETOs == expiry.ToString())
                                        .OrderBy(x => x.Name)
                                        .ThenBy(x => DateTime.Parse(x.ExpiryDate))
                                        .ThenBy(x => x.StrikePrice)
                                        .ThenBy(x => x.OptionType);
                                    break;
                            }

                            if (seriesScrips.Count() > 0)
                            {
                                // Narrow down to the searched strike
                                if (!string.IsNullOrEmpty(scrip.StrikePrice) && scrip.StrikePrice != "0")
                                {
                                    // The cast to DerScripMaster is needed because seriesScrips is
                                    // typed as ScripMaster; a strike of "0" counts as no strike,
                                    // and ordering by SC_Symbol replaces the date and strike
                                    // order.
                                    seriesScrips = seriesScrips
                                        .Where(x => ((DerScripMaster)x).StrikePrice == Convert.ToSingle(scrip.StrikePrice))
                                        .OrderBy(x => x.SC_Symbol);
                                }

                                // Counted again because the strike filter may have removed every
                                // row.
                                if (seriesScrips.Count() > 0)
                                {
                                    VisibleColumns = SS_ColumnType.LTP;

                                    foreach (ScripMaster seriesScrip in seriesScrips)
                                    {
                                        _SearchOptions.Add(new SS_Options()
                                        {
                                            Scrip = seriesScrip.ScripCode,
                                            Symbol = seriesScrip.SC_Symbol,
                                            Option = scrip.SS_OptionType,
                                            Money = scrip.SS_MoneyType,
                                            IsExchange = IsExchange
                                        });
                                    }

                                    CreateScrips(seriesScrips, IsFirstTime, IsExchange);
                                }
                            }
                        }
                        else if (!string.IsNullOrEmpty(scrip.StrikePrice))
                        {
                            // A strike alone matches every expiry and option type of the name at
                            // that price, ordered by parsed expiry date.
                            var strikeScrips = MarketData.NFScripmaster.Values
                                .Where(x => x.Name == scrip.ScripName &&
                                    x.StrikePrice == Convert.ToSingle(scrip.StrikePrice))
                                .OrderBy(x => Convert.ToDateTime(x.ExpiryDate));

                            if (strikeScrips.Count() > 0)
                            {
                                VisibleColumns = SS_ColumnType.LTP;

                                foreach (DerScripMaster strikeScrip in strikeScrips)
                                {
                                    _SearchOptions.Add(new SS_Options()
                                    {
                                        Scrip = strikeScrip.ScripCode,
                                        Symbol = strikeScrip.SC_Symbol,
                                        Option = scrip.SS_OptionType,
                                        Money = scrip.SS_MoneyType,
                                        IsExchange = IsExchange
                                    });
                                }

                                CreateScrips(strikeScrips, IsFirstTime, IsExchange);
                            }
                        }
                        else
                        {
                            // With no expiry, strike, money type or FUT, the whole ScripName must
                            // equal a derivative's SC_Symbol exactly.
                            derScrip = (from kvp in MarketData.NFScripmaster
                                        where kvp.Value.SC_Symbol == scrip.ScripName
                                        select kvp.Value).FirstOrDefault();
                        }

                        if (derScrip != null)
                        {
                            // Builds a single NF panel under the cap; its code goes to _temp and,
                            // since GetSearchObject passes IsExchange true for NF, also to
                            // _searchedscrips.
                            CreateEquityScrip(derScrip, IsFirstTime, IsExchange);
                        }
                        break;
                    default:
                        // The fuzzy search shows all column groups, because its panels combine NC,
                        // BC and near-future prices.
                        VisibleColumns = SS_ColumnType.ALL;

                        string symbol = scripNameElements[0].ToUpper();
                        string searchText = rawText.ToUpper();
                        // The upper-cased first word and the whole upper-cased raw text go to
                        // MarketData.SearchScrips, whose ranked matches come back as a
                        // PriorityList.
                        PriorityList<CashScripMaster> matches = MarketData.SearchScrips(symbol, searchText, 2);

                        // Matching runs only while at most four panels exist, so later words add
                        // nothing once there are five; on a first-time search CreateScrips itself
                        // does not stop at four.
                        if (matches.Count > 0 && _result.Count <= 4)
                        {
                            CreateScrips(matches.GetList(), IsFirstTime, IsExchange);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                GlobalLogger.LogWrite(GeneralEvents.Reference, "SmartSearch.IdentifyEquityScrip", ex.Message + "==>" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Identify the cash scrip for the symbol, NSE first then BSE
        /// <param name="scripName"></param>
        /// </summary>
        private void IdentifyCashScrip(string scripName)
        {
            ScripMaster cashScrip;

            try
            {
                cashScrip = null;
                // NC is tried first and BC only when NC has no exact upper-cased match, so a
                // symbol listed on both gives the NC-based panel, which then adds the BC
                // counterpart itself.
                cashScrip = (from kvp in MarketData.NCScripmaster
                             where kvp.Value.SC_Symbol == scripName.ToUpper()
                             select kvp.Value).FirstOrDefault();

                if (cashScrip == null)
                {
                    cashScrip = (from kvp in MarketData.BCScripmaster
                                 where kvp.Value.SC_Symbol == scripName.ToUpper()
                                 select kvp.Value).FirstOrDefault();
                }

                if (cashScrip != null)
                {
                    // The two-argument overload with IsExchange false builds the combined panel
                    // and does not apply the four-panel cap.
                    CreateEquityScrip(cashScrip, false);
                }
            }
            catch (Exception ex)
            {
                GlobalLogger.LogWrite(GeneralEvents.Reference, "SmartSearch.IdentifyCashScrip", ex.Message + "==>" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Generate the view for Equity Scrip along with its other exchange and near future
        /// <param name="nseScrip"></param>
        /// <param name="IsExchange"></param>
        /// </summary>
        private void CreateEquityScrip(ScripMaster nseScrip, bool IsExchange)
        {
            try
            {
                // A null SC_Group passes this filter, whereas the three-argument overload adds
                // nothing for a null group.
                if (nseScrip.SC_Group != null)
                {
                    if (nseScrip.SC_Group.Contains("ND") || nseScrip.SC_Group.Contains("EXCLUDED_GROUP"))
                    {
                        return;
                    }
                }

                // The first word of the symbol names the counterparts: the other cash exchange's
                // scrip with exactly that symbol, and the near future whose Name equals it.
                string[] symbolElements = nseScrip.SC_Symbol.Split(' ');

                ScripDetail detail = new ScripDetail();
                detail.InstrumentType = nseScrip.Exchange;
                detail.ScripCode = nseScrip.ScripCode;
                // The scrip is queued for ticks before the duplicate and counterpart checks, so it
                // stays in _temp even when one of those checks returns without adding a panel.
                AddToTempList(detail);

                Scrip item = new Scrip();
                item.Trading_Symbol = nseScrip.SC_Symbol;
                item.Exchange = nseScrip.Exchange;
                item.ModuleType = SS_ModuleType.Scrip;
                item.RowIndex = -1;

                switch (nseScrip.Exchange)
                {
                    case "NC":
                        // A panel is refused when one already carries this NC code, which is how
                        // repeated matches from several words end up as one panel.
                        if (_result.Any(x => ((Scrip)x).NSE_Scripcode == nseScrip.ScripCode))
                        {
                            return;
                        }

                        item.NSE_Scripcode = nseScrip.ScripCode;

                        // An exchange-specific search keeps the panel to NC alone, without looking
                        // up counterparts or setting their LTP markers.
                        if (IsExchange)
                        {
                            break;
                        }

                        // BSE corresponding to the NSE scrip
                        CashScripMaster bse = (from kvp in MarketData.BCScripmaster
                                               where kvp.Value.SC_Symbol == symbolElements[0]
                                               select kvp.Value).FirstOrDefault();
                        if (bse != null)
                        {
                            // An ND-group, excluded or InstrumentType 3 BC counterpart drops the
                            // whole panel, not just its BC column.
                            if (bse.SC_Group.Contains("ND") || bse.SC_Group.Contains("EXCLUDED_GROUP") || bse.InstrumentType == 3)
                            {
                                return;
                            }

                            // 0 marks a counterpart whose price the first matching tick in
                            // BindTickstoSearchObject will fill in, while -1 marks that no
                            // counterpart exists.
                            item.BSE_LTP = 0d;
                            ScripDetail bseDetail = new ScripDetail();
                            bseDetail.InstrumentType = bse.Exchange;
                            bseDetail.ScripCode = bse.ScripCode;
                            AddToTempList(bseDetail);
                            item.BSE_Scripcode = bse.ScripCode;
                        }
                        else
                        {
                            item.BSE_LTP = -1d;
                        }

                        // Near future corresponding to the scrip
                        DerScripMaster future = (from kvp in MarketData.NFScripmaster
                                                 where kvp.Value.Name == symbolElements[0] &&
                                                     kvp.Value.OptionType == SS_OptionType.FUT.ToString() &&
                                                     kvp.Value.ETOs == SS_ExpiryType.NEAR.ToString()
                                                 select kvp.Value).FirstOrDefault();
                        if (future != null)
                        {
                            // An excluded near future also drops the whole panel.
                            if (future.SC_Group.Contains("ND") || future.SC_Group.Contains("EXCLUDED_GROUP"))
                            {
                                return;
                            }

                            item.NSEFO_LTP = 0d;
                            ScripDetail futureDetail = new ScripDetail();
                            futureDetail.InstrumentType = future.Exchange;
                            futureDetail.ScripCode = future.ScripCode;
                            AddToTempList(futureDetail);
                            item.NSEFO_Scripcode = future.ScripCode;
                            // Leaving with break here skips the -1 marker below, which applies
                            // only when no near future exists.
                            break;
                        }

                        item.NSEFO_LTP = -1d;
                        break;
                    case "BC":
                        if (_result.Any(x => ((Scrip)x).BSE_Scripcode == nseScrip.ScripCode))
                        {
                            return;
                        }

                        // Unlike the NC case, the NC counterpart is looked up before the
                        // IsExchange check, although an exchange search then does not use it.
                        item.BSE_Scripcode = nseScrip.ScripCode;

                        // NSE corresponding to the BSE scrip
                        CashScripMaster nse = (from kvp in MarketData.NCScripmaster
                                               where kvp.Value.SC_Symbol == symbolElements[0]
                                               select kvp.Value).FirstOrDefault();

                        if (IsExchange)
                        {
                            break;
                        }

                        if (nse != null)
                        {
                            if (nse.SC_Group.Contains("ND") || nse.SC_Group.Contains("EXCLUDED_GROUP") || nse.InstrumentType == 3)
                            {
                                return;
                            }

                            item.NSE_LTP = 0d;
                            item.NSE_Scripcode = nse.ScripCode;
                            ScripDetail nseDetail = new ScripDetail();
                            nseDetail.InstrumentType = nse.Exchange;
                            nseDetail.ScripCode = nse.ScripCode;
                            AddToTempList(nseDetail);
                        }
                        else
                        {
                            item.NSE_LTP = -1d;
                        }

                        // Near future corresponding to the scrip
                        DerScripMaster nearFuture = (from kvp in MarketData.NFScripmaster
                                                     where kvp.Value.Name == symbolElements[0] &&
                                                         kvp.Value.OptionType == SS_OptionType.FUT.ToString() &&
                                                         kvp.Value.ETOs == SS_ExpiryType.NEAR.ToString()
                                                     select kvp.Value).FirstOrDefault();
                        if (nearFuture != null)
                        {
                            if (nearFuture.SC_Group.Contains("ND") || nearFuture.SC_Group.Contains("EXCLUDED_GROUP"))
                            {
                                return;
                            }

                            item.NSEFO_LTP = 0d;
                            item.NSEFO_Scripcode = nearFuture.ScripCode;
                            ScripDetail nearFutureDetail = new ScripDetail();
                            nearFutureDetail.InstrumentType = nearFuture.Exchange;
                            nearFutureDetail.ScripCode = nearFuture.ScripCode;
                            AddToTempList(nearFutureDetail);
                            break;
                        }

                        item.NSEFO_LTP = -1d;
                        break;
                    case "NF":
                        // A derivative gets a panel that holds only its NSEFO code, with no
                        // counterparts.
                        if (_result.Any(x => ((Scrip)x).NSEFO_Scripcode == nseScrip.ScripCode))
                        {
                            return;
                        }

                        item.NSEFO_Scripcode = nseScrip.ScripCode;
                        break;
                }

                // Reached by break from every case, and also for an exchange code that is not
                // listed, which adds a panel with only its symbol and exchange set.
                _result.Add(item);
            }
            catch (Exception ex)
            {
                GlobalLogger.LogWrite(GeneralEvents.Reference, "SmartSearch.CreateEquityScrip", ex.Message + "==>" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Generate the views for a list of scrips
        /// <param name="scrips"></param>
        /// <param name="IsFirstTime"></param>
        /// <param name="IsExchange"></param>
        /// </summary>
        private void CreateScrips(IEnumerable<ScripMaster> scrips, bool IsFirstTime, bool IsExchange)
        {
            try
            {
                foreach (ScripMaster scripMaster in scrips)
                {
                    // For exchange searches, every scrip is recorded before the cap check, so
                    // _searchedscrips can list more scrips than there are panels.
                    if (IsExchange)
                    {
                        ScripDetail detail = new ScripDetail();
                        detail.InstrumentType = scripMaster.Exchange;
                        detail.ScripCode = scripMaster.ScripCode;
                        AddToSearchedScrips(detail, IsFirstTime);
                    }

                    // The cap tests for exactly four panels; a scrip whose symbol already has a
                    // panel is still passed on, and the builder then decides by scrip code.
                    if (_result.Count == 4 && !IsFirstTime)
                    {
                        if (!_result.Any(x => ((Scrip)x).Trading_Symbol == scripMaster.SC_Symbol))
                        {
                            IsMoreTextVisible = Visibility.Visible;

                            if (IsExchange)
                            {
                                // An exchange search continues so the remaining scrips are still
                                // recorded above; otherwise the first scrip over the cap ends the
                                // loop.
                                continue;
                            }
                            return;
                        }
                    }

                    // Each scrip goes to the two-argument overload, so list results get
                    // counterpart prices unless IsExchange is set.
                    CreateEquityScrip(scripMaster, IsExchange);
                }
            }
            catch (Exception ex)
            {
                GlobalLogger.LogWrite(GeneralEvents.Reference, "SmartSearch.CreateScrips", ex.Message + "==>" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Generate the view for a single scrip
        /// <param name="cashScrip"></param>
        /// <param name="IsFirstTime"></param>
        /// <param name="IsExchange"></param>
        /// </summary>
        private void CreateEquityScrip(ScripMaster cashScrip, bool IsFirstTime, bool IsExchange)
        {
            try
            {
                // The four-panel cap is skipped on a first-time search; it is checked before any
                // filtering, so the label shows even when this scrip would have been excluded.
                if (_result.Count == 4)
                {
                    if (!IsFirstTime)
                    {
                        IsMoreTextVisible = Visibility.Visible;
                        return;
                    }
                }

                if (cashScrip.SC_Group != null)
                {
                    // Groups containing ND or EXCLUDED_GROUP are dropped without any message.
                    if (!(cashScrip.SC_Group.Contains("ND") || cashScrip.SC_Group.Contains("EXCLUDED_GROUP")))
                    {
                        // Duplicates are judged by trading symbol here, not by scrip code as in
                        // the two-argument overload.
                        if (!_result.Any(x => ((Scrip)x).Trading_Symbol == cashScrip.SC_Symbol))
                        {
                            Scrip item = new Scrip();
                            item.Trading_Symbol = cashScrip.SC_Symbol;
                            item.Exchange = cashScrip.Exchange;
                            item.ModuleType = SS_ModuleType.Scrip;

                            // Only the panel's own exchange gets a code; the other two price
                            // columns are set to -1 to show that there is no counterpart.
                            switch (cashScrip.Exchange)
                            {
                                case "NC":
                                    item.NSE_Scripcode = cashScrip.ScripCode;
                                    item.BSE_LTP = -1d;
                                    item.NSEFO_LTP = -1d;
                                    break;
                                case "BC":
                                    item.BSE_Scripcode = cashScrip.ScripCode;
                                    item.NSE_LTP = -1d;
                                    item.NSEFO_LTP = -1d;
                                    break;
                                case "NF":
                                    item.NSEFO_Scripcode = cashScrip.ScripCode;
                                    item.NSE_LTP = -1d;
                                    item.BSE_LTP = -1d;
                                    break;
                            }

                            _result.Add(item);

                            ScripDetail detail = new ScripDetail();
                            detail.InstrumentType = cashScrip.Exchange;
                            detail.ScripCode = cashScrip.ScripCode;
                            AddToTempList(detail);

                            // Only exchange searches record the scrip here; for other paths,
                            // GetSearchObject decides what goes into _searchedscrips.
                            if (IsExchange)
                            {
                                ScripDetail searchedDetail = new ScripDetail();
                                searchedDetail.InstrumentType = cashScrip.Exchange;
                                searchedDetail.ScripCode = cashScrip.ScripCode;
                                AddToSearchedScrips(searchedDetail, false);
                            }
                        }
                        else if (_result.Any(x => ((Scrip)x).Trading_Symbol == cashScrip.SC_Symbol && ((Scrip)x).Exchange != cashScrip.Exchange))
                        {
                            // Same symbol from another exchange, update the existing panel
                            Scrip existing = _result.Where(x => ((Scrip)x).Trading_Symbol == cashScrip.SC_Symbol).FirstOrDefault() as Scrip;

                            // The first panel with this symbol receives this exchange's code, and
                            // its other two columns are reset to -1, overwriting any counterpart
                            // prices that panel was showing.
                            switch (cashScrip.Exchange)
                            {
                                case "NC":
                                    existing.NSE_Scripcode = cashScrip.ScripCode;
                                    existing.BSE_LTP = -1d;
                                    existing.NSEFO_LTP = -1d;
                                    break;
                                case "BC":
                                    existing.BSE_Scripcode = cashScrip.ScripCode;
                                    existing.NSE_LTP = -1d;
                                    existing.NSEFO_LTP = -1d;
                                    break;
                                case "NF":
                                    existing.NSEFO_Scripcode = cashScrip.ScripCode;
                                    existing.NSE_LTP = -1d;
                                    existing.BSE_LTP = -1d;
                                    break;
                            }

                            // The merged scrip is queued for ticks but, unlike a new panel, is not
                            // recorded in _searchedscrips.
                            ScripDetail detail = new ScripDetail();
                            detail.InstrumentType = cashScrip.Exchange;
                            detail.ScripCode = cashScrip.ScripCode;
                            AddToTempList(detail);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GlobalLogger.LogWrite(GeneralEvents.Reference, "SmartSearch.CreateEquityScrip", ex.Message + "==>" + ex.StackTrace);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Adds the scrip to the searched scrips list
        /// <param name="scrip"></param>
        /// <param name="IsFirstTime"></param>
        /// </summary>
        private void AddToSearchedScrips(ScripDetail scrip, bool IsFirstTime)
        {
            try
            {
                MarketWatchItem item = new MarketWatchItem();
                // A missing exchange defaults to NC, so words without an instrument type resolve
                // against that exchange.
                item.Exchange = scrip.InstrumentType != null ? scrip.InstrumentType : "NC";
                item.SegmentCode = C.GetSegmentCode(item.Exchange);

                // Without a code, the Exchange object from C.GetExchange maps the upper-cased
                // ScripName to one; a null ScripName then throws and is logged.
                if (scrip.ScripCode == null)
                {
                    Exchange exchange = C.GetExchange(item.Exchange);
                    item.ScripCode = exchange.GetScripCode(scrip.ScripName.ToUpper());
                }
                else
                {
                    item.ScripCode = scrip.ScripCode;
                }

                // No duplicate check, so the same scrip recorded by two paths appears twice.
                _searchedscrips.Add(item);
            }
            catch (Exception ex)
            {
                GlobalLogger.LogWrite(GeneralEvents.Reference, "SmartSearch.AddToSearchedScrips", ex.Message + "==>" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Adds the scrip to the list for which ticks are requested
        /// <param name="scrip"></param>
        /// </summary>
        private void AddToTempList(ScripDetail scrip)
        {
            try
            {
                MarketWatchItem item = new MarketWatchItem();
                item.Exchange = scrip.InstrumentType;
                item.ScripCode = scrip.ScripCode;
                // SegmentCode is derived from the exchange code, and UniqueKey is built from the
                // segment code and the scrip code together.
                item.SegmentCode = C.GetSegmentCode(scrip.InstrumentType);
                item.UniqueKey = item.SegmentCode + item.ScripCode;

                _temp.Add(item);
            }
            catch (Exception ex)
            {
                GlobalLogger.LogWrite(GeneralEvents.Reference, "SmartSearch.AddToTempList", ex.Message + "==>" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Sorts the search result view
        /// </summary>
        private void SortResult()
        {
            try
            {
                // Sorts the default collection view that WPF binding reads for _result, so the
                // screen lists panels by Trading_Symbol while _result keeps insertion order; each
                // call adds one more SortDescription to that view.
                System.ComponentModel.ICollectionView view = CollectionViewSource.GetDefaultView(_result);
                view.SortDescriptions.Add(new System.ComponentModel.SortDescription("Trading_Symbol", System.ComponentModel.ListSortDirection.Ascending));
            }
            catch (Exception ex)
            {
                GlobalLogger.LogWrite(GeneralEvents.Reference, "SmartSearch.SortResult", ex.Message + "==>" + ex.StackTrace);
            }
        }

        #endregion

        /// <summary>
        /// Binds the received tick to the searched panels
        /// <param name="tick"></param>
        /// </summary>
        public void BindTickstoSearchObject(Tick tick)
        {
            try
            {
                Scrip objScrip = null;
                string[] nameElements = null;

                // The tick's exchange code decides which scrip-code column of the panels is
                // matched; NSE and BSE ticks only update a price, while NSEFO ticks also drive the
                // option searches.
                switch (tick.ExCode)
                {
                    case Constants.ExCode.NSE:
                        // The first panel holding the code is updated; ticks for codes with no
                        // panel are ignored.
                        if (_result.Any(x => ((Scrip)x).NSE_Scripcode == tick.ScripCode))
                        {
                            objScrip = _result.Where(x => ((Scrip)x).NSE_Scripcode == tick.ScripCode).FirstOrDefault() as Scrip;
                            objScrip.NSE_LTP = tick.LastTradedPrice;
                        }
                        break;
                    case Constants.ExCode.BSE:
                        if (_result.Any(x => ((Scrip)x).BSE_Scripcode == tick.ScripCode))
                        {
                            objScrip = _result.Where(x => ((Scrip)x).BSE_Scripcode == tick.ScripCode).FirstOrDefault() as Scrip;
                            objScrip.BSE_LTP = tick.LastTradedPrice;
                        }
                        break;
                    case Constants.ExCode.NSEFO:
                        // The option type is read from the master by scrip code; a code missing
                        // from NFScripmaster gives null, and such a tick is ignored by every check
                        // below.
                        string optionType = (from kvp in MarketData.NFScripmaster
                                             where kvp.Value.ScripCode == tick.ScripCode
                                             select kvp.Value.OptionType).FirstOrDefault();

                        // Tick of the future searched with a money type
                        if (_SearchOptions.Any(x => x.Scrip == tick.ScripCode && x.Money != SS_MoneyType.NONE))
                        {
                            // Only the future's own tick starts the option search; option ticks
                            // whose entries carry a money type fall through to the LTP updates
                            // below.
                            if (optionType == "FUT")
                            {
                                // The settings come from _SearchOptions[0], which the money-type
                                // branch of IdentifyEquityScrip leaves as the future's entry
                                // because it clears the list before adding it.
                                SS_MoneyType money = _SearchOptions[0].Money;
                                SS_OptionType option = _SearchOptions[0].Option;
                                bool isFirstTime = _SearchOptions[0].IsFirstTime;
                                bool isExchange = _SearchOptions[0].IsExchange;

                                Scrip future = new Scrip();
                                future.Trading_Symbol = _SearchOptions[0].Symbol;
                                // SearchResult picks options of the searched symbol around
                                // tick.Price for the stored option type, expiry and money type.
                                List<ScripDetail> scrips = SearchResult(tick, future, option, _SearchOptions[0].Expiry, money);

                                // With no match, the placeholder panel and the pending entry both
                                // stay, so the next tick of the future tries again.
                                if (scrips.Count <= 0)
                                {
                                    break;
                                }

                                // Single throws unless exactly one entry and one panel carry the
                                // future's code; the catch then logs the error and no option
                                // panels are built.
                                _SearchOptions.Remove(_SearchOptions.Single(x => x.Scrip == tick.ScripCode));
                                _result.Remove(_result.Single(x => ((Scrip)x).NSEFO_Scripcode == tick.ScripCode));
                                // The shared _temp is emptied so the batch subscribed below holds
                                // only the new option scrips.
                                _temp.Clear();

                                foreach (ScripDetail scrip in scrips)
                                {
                                    if (isExchange)
                                    {
                                        ScripDetail detail = new ScripDetail();
                                        detail.InstrumentType = scrip.InstrumentType;
                                        detail.ScripCode = scrip.ScripCode;
                                        AddToSearchedScrips(detail, false);
                                    }

                                    // Once four panels exist, the remaining options get no panel
                                    // but are still recorded for exchange searches; the loop does
                                    // not stop early.
                                    if (_result.Count == 4 && !isFirstTime)
                                    {
                                        IsMoreTextVisible = Visibility.Visible;
                                    }
                                    else
                                    {
                                        // The new entries keep the non-NONE money type, but their
                                        // scrips are not futures, so their ticks skip this block
                                        // and set LTP through the option path below.
                                        _SearchOptions.Add(new SS_Options()
                                        {
                                            Scrip = scrip.ScripCode,
                                            Option = option,
                                            Money = money
                                        });

                                        AddToTempList(scrip);

                                        // Each option gets its own panel named by its trading
                                        // symbol, replacing the removed placeholder.
                                        _result.Add(new Scrip()
                                        {
                                            Trading_Symbol = scrip.ScripName,
                                            NSEFO_Scripcode = scrip.ScripCode,
                                            Exchange = scrip.InstrumentType,
                                            ModuleType = SS_ModuleType.Scrip,
                                            RowIndex = -1
                                        });
                                    }
                                }

                                // _temp is filled only for options that got a panel, so nothing is
                                // subscribed when the cap stopped all of them.
                                if (_temp.Count <= 0)
                                {
                                    break;
                                }

                                C.SubscribeScrips(_temp);
                                break;
                            }
                        }

                        // A tick is ignored when no panel holds its code, except CE and PE ticks,
                        // which may belong to the call or put columns of a combined panel.
                        if (!_result.Any(x => ((Scrip)x).NSEFO_Scripcode == tick.ScripCode) && optionType != "CE" && optionType != "PE")
                        {
                            break;
                        }

                        if (optionType == "FUT")
                        {
                            objScrip = _result.Where(x => ((Scrip)x).NSEFO_Scripcode == tick.ScripCode).FirstOrDefault() as Scrip;

                            // With all columns shown, the future price goes to the combined
                            // panel's future column; in the LTP layout it goes to the single LTP
                            // column.
                            if (VisibleColumns == SS_ColumnType.ALL)
                            {
                                objScrip.NSEFO_LTP = tick.LastTradedPrice;
                            }
                            else
                            {
                                objScrip.LTP = tick.LastTradedPrice;
                            }

                            // A future searched on its own has an entry: its first tick only sets
                            // the price and removes the entry, and later ticks of it go on to the
                            // at-the-money lookup below.
                            if (_SearchOptions.Any(x => x.Scrip == tick.ScripCode))
                            {
                                _SearchOptions.Remove(_SearchOptions.Single(x => x.Scrip == tick.ScripCode));
                                return;
                            }

                            // At the money options around the future price
                            List<ScripDetail> atmScrips = SearchResult(tick, objScrip, SS_OptionType.FUT, SS_ExpiryType.NEAR, SS_MoneyType.ATM);
                            // The FUT case of SearchResult gathers near-expiry calls and puts at
                            // the at-the-money strikes and sets VisibleColumns to ALL; these are
                            // only subscribed, not given panels, and their ticks fill this panel's
                            // call and put columns. The lookup and subscription repeat on every
                            // such tick.
                            if (atmScrips.Count > 0)
                            {
                                _temp.Clear();
                                for (int i = 0; i < atmScrips.Count; i++)
                                {
                                    AddToTempList(atmScrips[i]);
                                }

                                if (_temp.Count > 0)
                                {
                                    C.SubscribeScrips(_temp);
                                }
                            }
                        }
                        else
                        {
                            // Apart from futures, only CE and PE ticks are handled; any other type
                            // ends here.
                            if (optionType != "CE" && optionType != "PE")
                            {
                                break;
                            }

                            // An option with a pending entry sets LTP on its own panel on its
                            // first tick, and the entry is removed; later ticks use the panel
                            // branch below.
                            if (_SearchOptions.Any(x => x.Scrip == tick.ScripCode))
                            {
                                objScrip = _result.Where(x => ((Scrip)x).NSEFO_Scripcode == tick.ScripCode).FirstOrDefault() as Scrip;
                                SS_Options searchOption = _SearchOptions.Where(x => x.Scrip == tick.ScripCode).FirstOrDefault();
                                if (searchOption == null)
                                {
                                    return;
                                }

                                objScrip.LTP = tick.LastTradedPrice;
                                _SearchOptions.Remove(_SearchOptions.Single(x => x.Scrip == tick.ScripCode));
                            }
                            else
                            {
                                // An option that has a panel of its own updates that panel's LTP.
                                objScrip = _result.Where(x => ((Scrip)x).NSEFO_Scripcode == tick.ScripCode).FirstOrDefault() as Scrip;
                                if (objScrip != null)
                                {
                                    objScrip.LTP = tick.LastTradedPrice;
                                    break;
                                }

                                // The tick's name, with its code appended, is split on spaces; the
                                // first word must equal a combined panel's Trading_Symbol, and the
                                // fourth word is parsed as the strike, so a name with fewer than
                                // four words ends in the logged exception.
                                nameElements = (tick.ScripName + tick.ScripCode).Split(' ');
                                objScrip = _result.Where(x => ((Scrip)x).Trading_Symbol == nameElements[0]).FirstOrDefault() as Scrip;

                                // Calls and puts fill separate columns of the same underlying
                                // panel, and StrikePrice is overwritten by whichever option ticked
                                // last.
                                if (optionType == "CE")
                                {
                                    objScrip.CallLTP = tick.LastTradedPrice;
                                    objScrip.CallScripcode = tick.ScripCode;
                                }
                                else if (optionType == "PE")
                                {
                                    objScrip.PutLTP = tick.LastTradedPrice;
                                    objScrip.PutScripcode = tick.ScripCode;
                                }

                                objScrip.StrikePrice = Convert.ToSingle(nameElements[3]);
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                GlobalLogger.LogWrite(GeneralEvents.Reference, "SmartSearch.BindTickstoSearchObject", ex.Message + "==>" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Finds the options of the scrip that satisfy the money criteria around the traded price
        /// <returns>
        /// Returns the list of scrip details
        /// </returns>
        /// </summary>
        private List<ScripDetail> SearchResult(Tick tick, Scrip scrip, SS_OptionType option, SS_ExpiryType expiry, SS_MoneyType money)
        {
            try
            {
                List<float> lowerStrikes = new List<float>();
                List<ScripDetail> result = null;
                // range is a percentage of the traded price: the OTM and ITM windows reach 20% on
                // either side, for example 400 to 600 around a price of 500.
                int range = 20;
                // tick.Price is the reference for every strike comparison below.
                float price = tick.Price;
                float lowerStrike = 0f;
                float[] atmStrikes = null;

                // Strikes at or below the traded price
                foreach (DerScripMaster derScrip in MarketData.NFScripmaster.Values)
                {
                    // The neighbouring strikes come from the symbol's non-FUT NEAR series whatever
                    // the expiry argument, so the at-the-money strike is always judged on the near
                    // series.
                    if (derScrip.OptionType.ToUpper() != "FUT" && derScrip.Name == scrip.Trading_Symbol &&
                        derScrip.StrikePrice <= price && derScrip.ETOs == "NEAR")
                    {
                        lowerStrikes.Add(derScrip.StrikePrice);
                    }
                }

                if (lowerStrikes.Count() > 0)
                {
                    // With no strike at or below the price, lowerStrike stays 0; likewise
                    // upperStrike stays 0 when no strike lies above.
                    lowerStrike = lowerStrikes.Max();
                }

                // Strikes above the traded price
                List<float> upperStrikes = new List<float>();
                float upperStrike = 0f;
                foreach (DerScripMaster derScrip in MarketData.NFScripmaster.Values)
                {
                    if (derScrip.OptionType.ToUpper() != "FUT" && derScrip.Name == scrip.Trading_Symbol &&
                        derScrip.StrikePrice > price && derScrip.ETOs == "NEAR")
                    {
                        upperStrikes.Add(derScrip.StrikePrice);
                    }
                }

                if (upperStrikes.Count() > 0)
                {
                    upperStrike = upperStrikes.Min();
                }

                // The midpoint between the two neighbouring strikes decides the case: with strikes
                // 110 and 120 and a price of 113 the midpoint is 115, so 110 is at the money; a
                // price of 117 picks 120, and exactly 115 picks both.
                float difference = Math.Abs(upperStrike - lowerStrike);
                float halfDifference = difference * 50f / 100f;

                // At the money strikes
                if (price < lowerStrike + halfDifference)
                {
                    atmStrikes = new float[] { lowerStrike };
                }
                else if (price > lowerStrike + halfDifference)
                {
                    // When no strike lies above, upperStrike is 0 and the midpoint becomes 1.5
                    // times lowerStrike; for example lowerStrike 100 and a price of 160 give
                    // atmStrikes {0}.
                    atmStrikes = new float[] { upperStrike };
                }
                else
                {
                    atmStrikes = new float[] { lowerStrike, upperStrike };
                }

                // For a price of 500, the limits are 600 and 400.
                float upperLimit = price + price * range / 100f;
                float lowerLimit = price - price * range / 100f;

                // Calls match CA or CE and puts match PA or PE, case-insensitively.
                Func<DerScripMaster, bool> isCall = m => m.OptionType.ToUpper() == "CA" || m.OptionType.ToUpper() == "CE";
                Func<DerScripMaster, bool> isPut = m => m.OptionType.ToUpper() == "PA" || m.OptionType.ToUpper() == "PE";
                // isSeries compares the upper-cased ETOs with the expiry enum's name, such as
                // NEAR.
                Func<DerScripMaster, bool> isSeries = m => m.Name == scrip.Trading_Symbol && m.ETOs.ToUpper() == expiry.ToString();
                Func<DerScripMaster, ScripDetail> toScripDetail = m => new ScripDetail()
                {
                    InstrumentType = m.Exchange,
                    ScripCode = m.ScripCode,
                    ScripName = m.SC_Symbol
                };

                // The money type picks the strike window and the option type picks the side; any
                // combination the switches do not list, including money type NONE, leaves result
                // null.
                switch (money)
                {
                    case SS_MoneyType.ATM:
                        switch (option)
                        {
                            case SS_OptionType.NONE:
                                VisibleColumns = SS_ColumnType.LTP;
                                result = MarketData.NFScripmaster.Values
                                    .Where(m => ((isCall(m) && atmStrikes.Contains(m.StrikePrice)) || (isPut(m) && atmStrikes.Contains(m.StrikePrice))) && isSeries(m))
                                    .Select(toScripDetail).ToList();
                                break;
                            case SS_OptionType.CE:
                                VisibleColumns = SS_ColumnType.LTP;
                                result = MarketData.NFScripmaster.Values
                                    .Where(m => isCall(m) && atmStrikes.Contains(m.StrikePrice) && isSeries(m))
                                    .Select(toScripDetail).ToList();
                                break;
                            case SS_OptionType.PE:
                                VisibleColumns = SS_ColumnType.LTP;
                                result = MarketData.NFScripmaster.Values
                                    .Where(m => isPut(m) && atmStrikes.Contains(m.StrikePrice) && isSeries(m))
                                    .Select(toScripDetail).ToList();
                                break;
                            // FUT is the request made from a future's tick: both sides at the
                            // money on the near series, ignoring the expiry argument, each result
                            // tagged NEAR, with all columns shown.
                            case SS_OptionType.FUT:
                                VisibleColumns = SS_ColumnType.ALL;
                                result = MarketData.NFScripmaster.Values
                                    .Where(m => ((isCall(m) && atmStrikes.Contains(m.StrikePrice)) || (isPut(m) && atmStrikes.Contains(m.StrikePrice))) &&
                                        m.Name == scrip.Trading_Symbol && m.ETOs.ToUpper() == "NEAR")
                                    .Select(m => new ScripDetail()
                                    {
                                        InstrumentType = m.Exchange,
                                        ScripCode = m.ScripCode,
                                        ScripName = m.SC_Symbol,
                                        SS_ExpiryType = SS_ExpiryType.NEAR
                                    }).ToList();
                                break;
                        }
                        break;
                    // Out of the money: for a price of 500, calls struck from 500 to 600 and puts
                    // struck from 400 to 500, minus the at-the-money strikes, sorted by trading
                    // symbol.
                    case SS_MoneyType.OTM:
                        VisibleColumns = SS_ColumnType.LTP;
                        switch (option)
                        {
                            case SS_OptionType.NONE:
                                result = MarketData.NFScripmaster.Values
                                    .Where(m => ((isCall(m) && m.StrikePrice >= price && m.StrikePrice <= upperLimit && !atmStrikes.Contains(m.StrikePrice)) ||
                                        (isPut(m) && m.StrikePrice >= lowerLimit && m.StrikePrice <= price && !atmStrikes.Contains(m.StrikePrice))) && isSeries(m))
                                    .OrderBy(m => m.SC_Symbol)
                                    .Select(toScripDetail).ToList();
                                break;
                            case SS_OptionType.CE:
                                result = MarketData.NFScripmaster.Values
                                    .Where(m => isCall(m) && m.StrikePrice >= price && m.StrikePrice <= upperLimit && !atmStrikes.Contains(m.StrikePrice) && isSeries(m))
                                    .OrderBy(m => m.SC_Symbol)
                                    .Select(toScripDetail).ToList();
                                break;
                            case SS_OptionType.PE:
                                result = MarketData.NFScripmaster.Values
                                    .Where(m => isPut(m) && m.StrikePrice >= lowerLimit && m.StrikePrice <= price && !atmStrikes.Contains(m.StrikePrice) && isSeries(m))
                                    .OrderBy(m => m.SC_Symbol)
                                    .Select(toScripDetail).ToList();
                                break;
                        }
                        break;
                    // In the money mirrors OTM: for a price of 500, calls struck from 400 to 500
                    // and puts struck from 500 to 600, again minus the at-the-money strikes.
                    case SS_MoneyType.ITM:
                        VisibleColumns = SS_ColumnType.LTP;
                        switch (option)
                        {
                            case SS_OptionType.NONE:
                                result = MarketData.NFScripmaster.Values
                                    .Where(m => ((isCall(m) && m.StrikePrice >= lowerLimit && m.StrikePrice <= price && !atmStrikes.Contains(m.StrikePrice)) ||
                                        (isPut(m) && m.StrikePrice >= price && m.StrikePrice <= upperLimit && !atmStrikes.Contains(m.StrikePrice))) && isSeries(m))
                                    .OrderBy(m => m.SC_Symbol)
                                    .Select(toScripDetail).ToList();
                                break;
                            case SS_OptionType.CE:
                                result = MarketData.NFScripmaster.Values
                                    .Where(m => isCall(m) && m.StrikePrice >= lowerLimit && m.StrikePrice <= price && !atmStrikes.Contains(m.StrikePrice) && isSeries(m))
                                    .OrderBy(m => m.SC_Symbol)
                                    .Select(toScripDetail).ToList();
                                break;
                            case SS_OptionType.PE:
                                result = MarketData.NFScripmaster.Values
                                    .Where(m => isPut(m) && m.StrikePrice >= price && m.StrikePrice <= upperLimit && !atmStrikes.Contains(m.StrikePrice) && isSeries(m))
                                    .OrderBy(m => m.SC_Symbol)
                                    .Select(toScripDetail).ToList();
                                break;
                        }
                        break;
                }

                return result;
            }
            catch (Exception ex)
            {
                GlobalLogger.LogWrite(GeneralEvents.Reference, "SmartSearch.SearchResult", ex.Message + "==>" + ex.StackTrace);
                // On failure, callers receive null, the same as for a combination with no case.
                return null;
            }
        }
    }
}
