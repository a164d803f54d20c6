/*
 * Three smart-search modules implement IModule and INotifyPropertyChanged, and each holds an
 * observable collection of ISearchResult items plus selection, "more" and input state.
 * IndicatorModule and RecentIndicatorModule act only when the object returned by a helper has a
 * CHART module and a ChartSuggestionPanel parameter that lists ALLINDICATOR or RECENTINDICATOR.
 * When both hold, they walk what SSUtility.GetSearchData returns in the same call.
 * ToBeListedIpoModule works in two steps: UpdateResult sends a request through
 * SSUtility.OnSendSearchNewsReq, and a separate UpdateNewsResult call pulls items through
 * SSUtility.OnSearchInNews. Result-changing methods finish through a private RaiseResultChanged,
 * which may force the "more" visibility to Visible and then raises two PropertyChanged
 * notifications.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace A
{
    /// <summary>
    /// Module for SS_Modules.INDICATOR. Its results come only from the ALLINDICATOR
    /// chart-suggestion path in UpdateResult, and HasIndicatorPanel repeats that same gate for
    /// IsNoRecordsFound.
    /// </summary>
    class IndicatorModule : System.ComponentModel.INotifyPropertyChanged, Pelralix.TradeTiger.SmartSearch.IModule
    {
        /// <summary>
        /// Assigned once in the constructor and never replaced in this class, so anything bound to
        /// Result keeps the same collection instance; UpdateResult and ClearResult hand it to UVJ.A
        /// before doing anything else.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<Pelralix.TradeTiger.SmartSearch.ISearchResult> result;
        private Pelralix.TradeTiger.SmartSearch.ISearchResult selectedItem;
        private bool isMoreClick;
        /// <summary>
        /// An unassigned Visibility field holds Visible, the enum's zero value, until something
        /// writes to it.
        /// </summary>
        private System.Windows.Visibility isMoreTextVisible;
        private Pelralix.TradeTiger.SmartSearch.SmartSearchInput inputData;
        public IndicatorModule()
        {
            result = new System.Collections.ObjectModel.ObservableCollection<Pelralix.TradeTiger.SmartSearch.ISearchResult>();
        }
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Forwards to GUJ.A only when at least one handler is attached; with no subscribers, HUJ.A
        /// is never called to build event args.
        /// </summary>
        public void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                GUJ.A(PropertyChanged, this, HUJ.A(propertyName));
            }
        }
        public string Header
        {
            get
            {
                return BOJ.L;
            }
        }
        public Pelralix.TradeTiger.SmartSearch.SS_Modules ModuleName
        {
            get
            {
                return Pelralix.TradeTiger.SmartSearch.SS_Modules.INDICATOR;
            }
        }
        public int Priority
        {
            get
            {
                // Fixed value shared with RecentIndicatorModule; ToBeListedIpoModule returns 18.
                return 24;
            }
        }
        public System.Collections.ObjectModel.ObservableCollection<Pelralix.TradeTiger.SmartSearch.ISearchResult> Result
        {
            get
            {
                return result;
            }
        }
        public Pelralix.TradeTiger.SmartSearch.ISearchResult SelectedItem
        {
            get
            {
                return selectedItem;
            }
            set
            {
                selectedItem = value;
                // Each setter stores the value first and notifies afterwards, so handlers that
                // read the property see the new value; there is no equality check, so assigning
                // the same value still raises the event.
                this.OnPropertyChanged(LSJ.A(413));
            }
        }
        public System.Windows.Visibility IsVisible
        {
            get
            {
                // Computed on every read rather than stored: Visible when CVJ.A(MYK.A(this)) is
                // non-zero or LYK.A(this) is true, else Collapsed.
                if (CVJ.A(MYK.A(this)) != 0 || LYK.A(this))
                {
                    return System.Windows.Visibility.Visible;
                }
                return System.Windows.Visibility.Collapsed;
            }
        }
        public bool IsMoreClick
        {
            get
            {
                return isMoreClick;
            }
            set
            {
                isMoreClick = value;
                this.OnPropertyChanged(LSJ.A(438));
            }
        }
        public System.Windows.Visibility IsMoreTextVisible
        {
            get
            {
                return isMoreTextVisible;
            }
            set
            {
                isMoreTextVisible = value;
                this.OnPropertyChanged(LSJ.A(461));
            }
        }
        public Pelralix.TradeTiger.SmartSearch.SmartSearchInput InputData
        {
            get
            {
                return inputData;
            }
            set
            {
                inputData = value;
                this.OnPropertyChanged(LSJ.A(496));
            }
        }
        public bool IsNoRecordsFound
        {
            get
            {
                // True only when HasIndicatorPanel succeeds and CVJ.A(MYK.A(this)) is zero; input
                // without a CHART module gives false whatever the collection holds.
                if (!HasIndicatorPanel() || CVJ.A(MYK.A(this)) != 0)
                {
                    return false;
                }
                return true;
            }
        }
        public System.Collections.Generic.List<Pelralix.TradeTiger.SmartSearch.KeywordDetail> GetKeywords(string aliasName)
        {
            throw EVJ.A();
        }
        public void LoadKeywords()
        {
            throw EVJ.A();
        }
        /// <summary>
        /// isMore only guards the changes made through RYK.A, so a "more" call leaves that flag
        /// exactly as it was.
        /// </summary>
        public void UpdateResult(Pelralix.TradeTiger.SmartSearch.SmartSearchInput data, bool isMore)
        {
            // These three steps run before any check, so input that fails every guard still leaves
            // the module after UVJ.A, SYK.A(data) and NYK.A(Collapsed), and RaiseResultChanged
            // still follows.
            UVJ.A(result);
            SYK.A(this, data);
            NYK.A(this, System.Windows.Visibility.Collapsed);
            if (PYK.A(this) != null)
            {
                if (SVJ.A(PYK.A(this).Modules) > 0)
                {
                    // The guards mirror HasIndicatorPanel step for step: PYK.A(this) is non-null,
                    // SVJ.A of its Modules is above zero, a CHART module exists, Params has a
                    // ChartSuggestionPanel entry, and ALLINDICATOR is among the chart types.
                    if (System.Linq.Enumerable.Any<Pelralix.TradeTiger.SmartSearch.SearchModule>(PYK.A(this).Modules, module => GYJ.A(module) == Pelralix.TradeTiger.SmartSearch.SS_Modules.CHART))
                    {
                        if (RVJ.A(PYK.A(this).Params, Pelralix.TradeTiger.SmartSearch.SS_Params.ChartSuggestionPanel))
                        {
                            // The "as" cast yields null when the stored parameter value is not a
                            // List<SS_ChartEnum>.
                            System.Collections.Generic.List<Pelralix.TradeTiger.SmartSearch.SS_ChartEnum> chartTypes = PVJ.A(PYK.A(this).Params, Pelralix.TradeTiger.SmartSearch.SS_Params.ChartSuggestionPanel) as System.Collections.Generic.List<Pelralix.TradeTiger.SmartSearch.SS_ChartEnum>;
                            if (System.Linq.Enumerable.Any<Pelralix.TradeTiger.SmartSearch.SS_ChartEnum>(chartTypes, chartType => chartType == Pelralix.TradeTiger.SmartSearch.SS_ChartEnum.ALLINDICATOR))
                            {
                                // Worked cases: isMore false, OVJ.A(chartTypes) 1 and OYK.A false
                                // lead to RYK.A(this, true). isMore false, OVJ.A 2 and OYK.A true
                                // lead to RYK.A(this, false). With isMore true, neither branch
                                // calls RYK.A.
                                if (chartTypes != null && OVJ.A(chartTypes) == 1)
                                {
                                    if (!isMore && !OYK.A(this))
                                    {
                                        RYK.A(this, true);
                                    }
                                }
                                else if (!isMore)
                                {
                                    if (OYK.A(this))
                                    {
                                        RYK.A(this, false);
                                    }
                                }
                                // A missing GetSearchData delegate skips the fetch but keeps any
                                // flag change made just above.
                                if (Pelralix.TradeTiger.SmartSearch.SSUtility.GetSearchData != null)
                                {
                                    // The delegate receives QYK.A(this) and the Params of
                                    // PYK.A(this). Its sequence is walked by hand: the enumerator
                                    // comes from KVJ.A, is advanced by FVJ.A and read by HVJ.A, so
                                    // the loop can stop part-way.
                                    System.Collections.Generic.IEnumerator<Pelralix.TradeTiger.SmartSearch.ISearchResult> enumerator = KVJ.A(LVJ.A(Pelralix.TradeTiger.SmartSearch.SSUtility.GetSearchData, QYK.A(this), PYK.A(this).Params));
                                    while (FVJ.A(enumerator))
                                    {
                                        // The check runs before each item is handed on. Once
                                        // CVJ.A(result) is 3 and the OYK.A flag is false, NYK.A
                                        // gets Visible and the loop ends with the rest unread.
                                        // With the flag true, every item reaches GVJ.A.
                                        if (CVJ.A(result) == 3)
                                        {
                                            if (!OYK.A(this))
                                            {
                                                NYK.A(this, System.Windows.Visibility.Visible);
                                                break;
                                            }
                                        }
                                        GVJ.A(result, HVJ.A(enumerator));
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Reached on every path through the method, including when the first guard fails.
            this.RaiseResultChanged();
        }
        /// <summary>
        /// Unlike UpdateResult, it turns the flag off unconditionally and never calls NYK.A, so the
        /// visibility passed there earlier keeps its last value.
        /// </summary>
        public void ClearResult()
        {
            UVJ.A(result);
            SYK.A(this, null);
            RYK.A(this, false);
            this.RaiseResultChanged();
        }
        /// <summary>
        /// When the OYK.A flag is set, NYK.A ends with Visible, overriding the Collapsed set at the
        /// start of UpdateResult; the two notifications then go out in a fixed order.
        /// </summary>
        private void RaiseResultChanged()
        {
            if (OYK.A(this))
            {
                NYK.A(this, System.Windows.Visibility.Visible);
            }
            this.OnPropertyChanged(LSJ.A(515));
            this.OnPropertyChanged(LSJ.A(548));
        }
        /// <summary>
        /// Repeats UpdateResult's gate without changing any state, so IsNoRecordsFound can call it
        /// on every read; any exception along the chain lands in the catch and counts as no panel.
        /// </summary>
        private bool HasIndicatorPanel()
        {
            try
            {
                if (PYK.A(this) != null)
                {
                    if (SVJ.A(PYK.A(this).Modules) > 0)
                    {
                        if (System.Linq.Enumerable.Any<Pelralix.TradeTiger.SmartSearch.SearchModule>(PYK.A(this).Modules, module => GYJ.A(module) == Pelralix.TradeTiger.SmartSearch.SS_Modules.CHART))
                        {
                            if (RVJ.A(PYK.A(this).Params, Pelralix.TradeTiger.SmartSearch.SS_Params.ChartSuggestionPanel))
                            {
                                System.Collections.Generic.List<Pelralix.TradeTiger.SmartSearch.SS_ChartEnum> chartTypes = PVJ.A(PYK.A(this).Params, Pelralix.TradeTiger.SmartSearch.SS_Params.ChartSuggestionPanel) as System.Collections.Generic.List<Pelralix.TradeTiger.SmartSearch.SS_ChartEnum>;
                                if (System.Linq.Enumerable.Any<Pelralix.TradeTiger.SmartSearch.SS_ChartEnum>(chartTypes, chartType => chartType == Pelralix.TradeTiger.SmartSearch.SS_ChartEnum.ALLINDICATOR))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
                return false;
            }
            catch (System.Exception ex)
            {
                // Builds a message with WVJ.A from LSJ.A(18476), YVJ.A(ex), LSJ.A(652) and
                // XVJ.A(ex), passes it to VVJ.A tagged LogType.Exception, and then returns false
                // instead of letting the exception reach the property getter.
                VVJ.A(WVJ.A(LSJ.A(18476), YVJ.A(ex), LSJ.A(652), XVJ.A(ex)), Pelralix.TradeTiger.SmartSearch.LogType.Exception);
                return false;
            }
        }
    }
    /// <summary>
    /// Same shape as IndicatorModule but keyed to SS_Modules.RECENTINDICATORS and the
    /// RECENTINDICATOR chart type. It reads its state through TYK.A, YYK.A, VYK.A and WYK.A and
    /// writes it through ZYK.A, UYK.A and XYK.A.
    /// </summary>
    class RecentIndicatorModule : System.ComponentModel.INotifyPropertyChanged, Pelralix.TradeTiger.SmartSearch.IModule
    {
        private System.Collections.ObjectModel.ObservableCollection<Pelralix.TradeTiger.SmartSearch.ISearchResult> result;
        private Pelralix.TradeTiger.SmartSearch.ISearchResult selectedItem;
        private bool isMoreClick;
        private System.Windows.Visibility isMoreTextVisible;
        private Pelralix.TradeTiger.SmartSearch.SmartSearchInput inputData;
        public RecentIndicatorModule()
        {
            result = new System.Collections.ObjectModel.ObservableCollection<Pelralix.TradeTiger.SmartSearch.ISearchResult>();
        }
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                GUJ.A(PropertyChanged, this, HUJ.A(propertyName));
            }
        }
        public string Header
        {
            get
            {
                return BOJ.L;
            }
        }
        public Pelralix.TradeTiger.SmartSearch.SS_Modules ModuleName
        {
            get
            {
                return Pelralix.TradeTiger.SmartSearch.SS_Modules.RECENTINDICATORS;
            }
        }
        public int Priority
        {
            get
            {
                return 24;
            }
        }
        public System.Collections.ObjectModel.ObservableCollection<Pelralix.TradeTiger.SmartSearch.ISearchResult> Result
        {
            get
            {
                return result;
            }
        }
        public Pelralix.TradeTiger.SmartSearch.ISearchResult SelectedItem
        {
            get
            {
                return selectedItem;
            }
            set
            {
                selectedItem = value;
                this.OnPropertyChanged(LSJ.A(413));
            }
        }
        public System.Windows.Visibility IsVisible
        {
            get
            {
                // Unlike IndicatorModule, visibility depends only on CVJ.A(TYK.A(this)); the flag
                // plays no part here.
                if (CVJ.A(TYK.A(this)) != 0)
                {
                    return System.Windows.Visibility.Visible;
                }
                return System.Windows.Visibility.Collapsed;
            }
        }
        public bool IsMoreClick
        {
            get
            {
                return isMoreClick;
            }
            set
            {
                isMoreClick = value;
                this.OnPropertyChanged(LSJ.A(438));
            }
        }
        public System.Windows.Visibility IsMoreTextVisible
        {
            get
            {
                return isMoreTextVisible;
            }
            set
            {
                isMoreTextVisible = value;
                this.OnPropertyChanged(LSJ.A(461));
            }
        }
        public Pelralix.TradeTiger.SmartSearch.SmartSearchInput InputData
        {
            get
            {
                return inputData;
            }
            set
            {
                inputData = value;
                this.OnPropertyChanged(LSJ.A(496));
            }
        }
        public bool IsNoRecordsFound
        {
            get
            {
                // The terminal lock is checked first and forces false, so a locked terminal never
                // reports the no-records state; otherwise the rule matches IndicatorModule, using
                // HasRecentIndicatorPanel.
                if (Pelralix.TradeTiger.Global.Constants.IsTerminalLocked || (!HasRecentIndicatorPanel() || CVJ.A(TYK.A(this)) != 0))
                {
                    return false;
                }
                return true;
            }
        }
        public System.Collections.Generic.List<Pelralix.TradeTiger.SmartSearch.KeywordDetail> GetKeywords(string aliasName)
        {
            throw EVJ.A();
        }
        public void LoadKeywords()
        {
            throw EVJ.A();
        }
        /// <summary>
        /// Follows the same reset, gate, flag and three-item flow as IndicatorModule.UpdateResult,
        /// with the differences noted below.
        /// </summary>
        public void UpdateResult(Pelralix.TradeTiger.SmartSearch.SmartSearchInput data, bool isMore)
        {
            UVJ.A(result);
            ZYK.A(this, data);
            UYK.A(this, System.Windows.Visibility.Collapsed);
            if (YYK.A(this) != null)
            {
                if (SVJ.A(YYK.A(this).Modules) > 0)
                {
                    if (System.Linq.Enumerable.Any<Pelralix.TradeTiger.SmartSearch.SearchModule>(YYK.A(this).Modules, module => GYJ.A(module) == Pelralix.TradeTiger.SmartSearch.SS_Modules.CHART))
                    {
                        if (RVJ.A(YYK.A(this).Params, Pelralix.TradeTiger.SmartSearch.SS_Params.ChartSuggestionPanel))
                        {
                            System.Collections.Generic.List<Pelralix.TradeTiger.SmartSearch.SS_ChartEnum> chartTypes = PVJ.A(YYK.A(this).Params, Pelralix.TradeTiger.SmartSearch.SS_Params.ChartSuggestionPanel) as System.Collections.Generic.List<Pelralix.TradeTiger.SmartSearch.SS_ChartEnum>;
                            // A null GetSearchData fails this combined test, so, unlike
                            // IndicatorModule, the flag is left untouched when the delegate is
                            // missing.
                            if (System.Linq.Enumerable.Any<Pelralix.TradeTiger.SmartSearch.SS_ChartEnum>(chartTypes, chartType => chartType == Pelralix.TradeTiger.SmartSearch.SS_ChartEnum.RECENTINDICATOR) && Pelralix.TradeTiger.SmartSearch.SSUtility.GetSearchData != null)
                            {
                                // Same flag rule as IndicatorModule: a non-more call with
                                // OVJ.A(chartTypes) equal to 1 sets the flag, any other non-more
                                // call clears it, and a "more" call changes nothing.
                                if (chartTypes != null && OVJ.A(chartTypes) == 1)
                                {
                                    if (!isMore && !VYK.A(this))
                                    {
                                        XYK.A(this, true);
                                    }
                                }
                                else if (!isMore)
                                {
                                    if (VYK.A(this))
                                    {
                                        XYK.A(this, false);
                                    }
                                }
                                // Passes null where IndicatorModule passes Params, so the delegate
                                // only receives WYK.A(this).
                                System.Collections.Generic.IEnumerator<Pelralix.TradeTiger.SmartSearch.ISearchResult> enumerator = KVJ.A(LVJ.A(Pelralix.TradeTiger.SmartSearch.SSUtility.GetSearchData, WYK.A(this), null));
                                while (FVJ.A(enumerator))
                                {
                                    // Same stop rule: CVJ.A(result) at 3 with the VYK.A flag false
                                    // makes UYK.A Visible and ends the loop.
                                    if (CVJ.A(result) == 3)
                                    {
                                        if (!VYK.A(this))
                                        {
                                            UYK.A(this, System.Windows.Visibility.Visible);
                                            break;
                                        }
                                    }
                                    GVJ.A(result, HVJ.A(enumerator));
                                }
                            }
                        }
                    }
                }
            }
            this.RaiseResultChanged();
        }
        /// <summary>
        /// Resets the flag before passing null to ZYK.A; as in IndicatorModule, the visibility set
        /// through UYK.A is not reset here.
        /// </summary>
        public void ClearResult()
        {
            UVJ.A(result);
            XYK.A(this, false);
            ZYK.A(this, null);
            this.RaiseResultChanged();
        }
        /// <summary>
        /// When the VYK.A flag is true, UYK.A always receives Visible before the two notifications.
        /// </summary>
        private void RaiseResultChanged()
        {
            if (VYK.A(this))
            {
                UYK.A(this, System.Windows.Visibility.Visible);
            }
            this.OnPropertyChanged(LSJ.A(515));
            this.OnPropertyChanged(LSJ.A(548));
        }
        /// <summary>
        /// Side-effect-free copy of the UpdateResult gate for RECENTINDICATOR. Exceptions are
        /// passed to VVJ.A and read as false.
        /// </summary>
        private bool HasRecentIndicatorPanel()
        {
            try
            {
                if (YYK.A(this) != null)
                {
                    if (SVJ.A(YYK.A(this).Modules) > 0)
                    {
                        if (System.Linq.Enumerable.Any<Pelralix.TradeTiger.SmartSearch.SearchModule>(YYK.A(this).Modules, module => GYJ.A(module) == Pelralix.TradeTiger.SmartSearch.SS_Modules.CHART))
                        {
                            if (RVJ.A(YYK.A(this).Params, Pelralix.TradeTiger.SmartSearch.SS_Params.ChartSuggestionPanel))
                            {
                                System.Collections.Generic.List<Pelralix.TradeTiger.SmartSearch.SS_ChartEnum> chartTypes = PVJ.A(YYK.A(this).Params, Pelralix.TradeTiger.SmartSearch.SS_Params.ChartSuggestionPanel) as System.Collections.Generic.List<Pelralix.TradeTiger.SmartSearch.SS_ChartEnum>;
                                if (System.Linq.Enumerable.Any<Pelralix.TradeTiger.SmartSearch.SS_ChartEnum>(chartTypes, chartType => chartType == Pelralix.TradeTiger.SmartSearch.SS_ChartEnum.RECENTINDICATOR))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
                return false;
            }
            catch (System.Exception ex)
            {
                VVJ.A(WVJ.A(LSJ.A(18565), YVJ.A(ex), LSJ.A(652), XVJ.A(ex)), Pelralix.TradeTiger.SmartSearch.LogType.Exception);
                return false;
            }
        }
    }
    /// <summary>
    /// Module for SS_Modules.TOBELISTEDIPO whose results arrive in two steps: UpdateResult only
    /// sends a news request, and items are handed to the collection in the public UpdateNewsResult.
    /// </summary>
    class ToBeListedIpoModule : System.ComponentModel.INotifyPropertyChanged, Pelralix.TradeTiger.SmartSearch.IModule
    {
        /// <summary>
        /// The same array goes to both OnSendSearchNewsReq and OnSearchInNews, so the request and
        /// the lookup receive identical arguments.
        /// </summary>
        private object[] newsRequestArgs;
        /// <summary>
        /// Reset to false at the start of each UpdateResult and set true only when a request is
        /// sent, then passed to OnSearchInNews; ClearResult leaves it unchanged.
        /// </summary>
        private bool isSearchRequested;
        private System.Collections.ObjectModel.ObservableCollection<Pelralix.TradeTiger.SmartSearch.ISearchResult> result;
        private Pelralix.TradeTiger.SmartSearch.ISearchResult selectedItem;
        private bool isMoreClick;
        private System.Windows.Visibility isMoreTextVisible;
        private Pelralix.TradeTiger.SmartSearch.SmartSearchInput inputData;
        public ToBeListedIpoModule()
        {
            result = new System.Collections.ObjectModel.ObservableCollection<Pelralix.TradeTiger.SmartSearch.ISearchResult>();
        }
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                GUJ.A(PropertyChanged, this, HUJ.A(propertyName));
            }
        }
        public string Header
        {
            get
            {
                return BOJ.D;
            }
        }
        public Pelralix.TradeTiger.SmartSearch.SS_Modules ModuleName
        {
            get
            {
                return Pelralix.TradeTiger.SmartSearch.SS_Modules.TOBELISTEDIPO;
            }
        }
        public int Priority
        {
            get
            {
                return 18;
            }
        }
        public System.Collections.ObjectModel.ObservableCollection<Pelralix.TradeTiger.SmartSearch.ISearchResult> Result
        {
            get
            {
                return result;
            }
        }
        public Pelralix.TradeTiger.SmartSearch.ISearchResult SelectedItem
        {
            get
            {
                return selectedItem;
            }
            set
            {
                selectedItem = value;
                this.OnPropertyChanged(LSJ.A(413));
            }
        }
        public System.Windows.Visibility IsVisible
        {
            get
            {
                // Reads the result field directly and the AZK.A flag, rather than going through a
                // helper as the indicator modules do.
                if (CVJ.A(result) != 0 || AZK.A(this))
                {
                    return System.Windows.Visibility.Visible;
                }
                return System.Windows.Visibility.Collapsed;
            }
        }
        public bool IsMoreClick
        {
            get
            {
                return isMoreClick;
            }
            set
            {
                isMoreClick = value;
                this.OnPropertyChanged(LSJ.A(438));
            }
        }
        public System.Windows.Visibility IsMoreTextVisible
        {
            get
            {
                return isMoreTextVisible;
            }
            set
            {
                isMoreTextVisible = value;
                this.OnPropertyChanged(LSJ.A(461));
            }
        }
        public Pelralix.TradeTiger.SmartSearch.SmartSearchInput InputData
        {
            get
            {
                return inputData;
            }
            set
            {
                inputData = value;
                this.OnPropertyChanged(LSJ.A(496));
            }
        }
        public bool IsNoRecordsFound
        {
            get
            {
                // False when GetIpoModule finds none of TOBELISTEDIPO, IPO or EVENTS, or when
                // CVJ.A(BZK.A(this)) is non-zero.
                if (GetIpoModule() == null || CVJ.A(BZK.A(this)) != 0)
                {
                    return false;
                }
                return true;
            }
        }
        public System.Collections.Generic.List<Pelralix.TradeTiger.SmartSearch.KeywordDetail> GetKeywords(string aliasName)
        {
            throw EVJ.A();
        }
        public void LoadKeywords()
        {
            throw EVJ.A();
        }
        /// <summary>
        /// Wrapped in try, so an exception anywhere goes to VVJ.A and RaiseResultChanged is skipped
        /// for that call.
        /// </summary>
        public void UpdateResult(Pelralix.TradeTiger.SmartSearch.SmartSearchInput data, bool isMore)
        {
            try
            {
                UVJ.A(result);
                FZK.A(this, data);
                EZK.A(this, System.Windows.Visibility.Collapsed);
                // Cleared before the module lookup, so any path that sends no request leaves
                // UpdateNewsResult passing false.
                isSearchRequested = false;
                Pelralix.TradeTiger.SmartSearch.SearchModule module = GetIpoModule();
                if (module != null)
                {
                    // Input marked as a focused module sends no request; after the reset steps,
                    // nothing else happens except the notification.
                    if (!data.IsFocusedModule)
                    {
                        // Example: SVJ.A(data.Modules) is 1 and the matched module is
                        // TOBELISTEDIPO or EVENTS on a non-more call, so the flag is set if it was
                        // clear. A matched IPO module, or any other SVJ.A value, instead clears a
                        // set flag.
                        if (SVJ.A(data.Modules) == 1 && GYJ.A(module) != Pelralix.TradeTiger.SmartSearch.SS_Modules.IPO)
                        {
                            if (!isMore && !DZK.A(this))
                            {
                                CZK.A(this, true);
                            }
                        }
                        else if (!isMore)
                        {
                            if (DZK.A(this))
                            {
                                CZK.A(this, false);
                            }
                        }
                        // Set before the send, so if the handler calls back into UpdateNewsResult
                        // straight away, it already sees true.
                        isSearchRequested = true;
                        SendNewsRequest();
                    }
                }
                // Runs right after the request, before any news items have been handed on by
                // UpdateNewsResult.
                this.RaiseResultChanged();
            }
            catch (System.Exception ex)
            {
                // Logs through VVJ.A with code 18656; the method returns normally with no
                // notification raised.
                VVJ.A(WVJ.A(LSJ.A(18656), YVJ.A(ex), LSJ.A(652), XVJ.A(ex)), Pelralix.TradeTiger.SmartSearch.LogType.Exception);
            }
        }
        /// <summary>
        /// Same as the indicator modules, except that the two notifications are raised in the
        /// opposite order.
        /// </summary>
        private void RaiseResultChanged()
        {
            if (DZK.A(this))
            {
                EZK.A(this, System.Windows.Visibility.Visible);
            }
            this.OnPropertyChanged(LSJ.A(548));
            this.OnPropertyChanged(LSJ.A(515));
        }
        private void SendNewsRequest()
        {
            // With no handler registered, the request is dropped without notice, yet
            // isSearchRequested has already been set to true.
            if (Pelralix.TradeTiger.SmartSearch.SSUtility.OnSendSearchNewsReq != null)
            {
                GZK.A(Pelralix.TradeTiger.SmartSearch.SSUtility.OnSendSearchNewsReq, Pelralix.TradeTiger.SmartSearch.SS_Modules.TOBELISTEDIPO, newsRequestArgs);
            }
        }
        /// <summary>
        /// Unlike UpdateResult, this method does not pass result to UVJ.A first. It starts from
        /// MZK.A() and replaces that with the OnSearchInNews answer only when that delegate exists.
        /// </summary>
        public void UpdateNewsResult()
        {
            try
            {
                System.Collections.Generic.List<Pelralix.TradeTiger.SmartSearch.ISearchResult> results = MZK.A();
                if (Pelralix.TradeTiger.SmartSearch.SSUtility.OnSearchInNews != null)
                {
                    // Passes isSearchRequested and the DZK.A flag so the lookup can depend on
                    // both. A null answer, or one for which KZK.A is not above zero, skips the
                    // loop but still notifies.
                    results = LZK.A(Pelralix.TradeTiger.SmartSearch.SSUtility.OnSearchInNews, isSearchRequested, DZK.A(this), Pelralix.TradeTiger.SmartSearch.SS_Modules.TOBELISTEDIPO, newsRequestArgs);
                    if (results != null)
                    {
                        if (KZK.A(results) > 0)
                        {
                            // List<T>.Enumerator is a struct, so it is passed by ref to HZK.A and
                            // IZK.A; passed by value, each advance would happen on a copy and be
                            // lost.
                            System.Collections.Generic.List<Pelralix.TradeTiger.SmartSearch.ISearchResult>.Enumerator enumerator = JZK.A(results);
                            try
                            {
                                while (HZK.A(ref enumerator))
                                {
                                    Pelralix.TradeTiger.SmartSearch.ISearchResult item = IZK.A(ref enumerator);
                                    // Same limit as the other modules: at 3 with the DZK.A flag
                                    // false, EZK.A gets Visible and the loop stops.
                                    if (CVJ.A(result) == 3)
                                    {
                                        if (!DZK.A(this))
                                        {
                                            EZK.A(this, System.Windows.Visibility.Visible);
                                            break;
                                        }
                                    }
                                    GVJ.A(result, item);
                                }
                            }
                            finally
                            {
                                // Runs whether the loop ends, breaks at the limit or throws inside
                                // GVJ.A.
                                enumerator.Dispose();
                            }
                        }
                    }
                }
                this.RaiseResultChanged();
            }
            catch (System.Exception ex)
            {
                VVJ.A(WVJ.A(LSJ.A(18707), YVJ.A(ex), LSJ.A(652), XVJ.A(ex)), Pelralix.TradeTiger.SmartSearch.LogType.Exception);
            }
        }
        /// <summary>
        /// Leaves isSearchRequested as it was, so a later UpdateNewsResult still passes the last
        /// value.
        /// </summary>
        public void ClearResult()
        {
            UVJ.A(result);
            FZK.A(this, null);
            CZK.A(this, false);
            this.RaiseResultChanged();
        }
        /// <summary>
        /// Returns the first entry in Modules order for which GYJ.A gives TOBELISTEDIPO, IPO or
        /// EVENTS. For example, if the entries give CHART, IPO and EVENTS, the IPO entry is
        /// returned. Null when NZK.A(this) is null, SVJ.A is not above zero, nothing matches or an
        /// exception occurs.
        /// </summary>
        private Pelralix.TradeTiger.SmartSearch.SearchModule GetIpoModule()
        {
            try
            {
                if (NZK.A(this) != null)
                {
                    if (SVJ.A(NZK.A(this).Modules) > 0)
                    {
                        return System.Linq.Enumerable.FirstOrDefault<Pelralix.TradeTiger.SmartSearch.SearchModule>(NZK.A(this).Modules, module => GYJ.A(module) == Pelralix.TradeTiger.SmartSearch.SS_Modules.TOBELISTEDIPO || GYJ.A(module) == Pelralix.TradeTiger.SmartSearch.SS_Modules.IPO || GYJ.A(module) == Pelralix.TradeTiger.SmartSearch.SS_Modules.EVENTS);
                    }
                }
                return null;
            }
            catch (System.Exception ex)
            {
                // Passes the failure to VVJ.A with code 18754 and returns null, so
                // IsNoRecordsFound and UpdateResult treat it as having no module.
                VVJ.A(WVJ.A(LSJ.A(18754), YVJ.A(ex), LSJ.A(652), XVJ.A(ex)), Pelralix.TradeTiger.SmartSearch.LogType.Exception);
                return null;
            }
        }
    }
}
