/*
 * Runs the open-now IPO section of a smart search. UpdateResult takes a SmartSearchInput, decides
 * whether to show every item or only the first three, and fires the SSUtility request callback.
 * FillSearchResults then pulls items back through SSUtility.OnSearchInNews into the bound Result
 * collection. The two calls share state: UpdateResult sets m_isResultAvailable and IsMoreClick,
 * and FillSearchResults passes both to the fetch callback. IsVisible and IsNoRecordsFound have no
 * backing fields, so RefreshResultState raises their change notifications after each update, fill
 * or clear.
 */
namespace Pelralix.TradeTiger.SmartSearch
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;

    /// <summary>
    /// Defines the <see cref="OpenNowIPO" />
    /// </summary>
    internal class OpenNowIPO : INotifyPropertyChanged, IModule
    {
        /// <summary>
        /// Defines the useriddata
        /// </summary>
        private object[] userIdData;

        /// <summary>
        /// Defines the m_isResultAvailable
        /// </summary>
        private bool m_isResultAvailable;

        /// <summary>
        /// Defines the PropertyChanged
        /// </summary>
        private PropertyChangedEventHandler propertyChanged;

        /// <summary>
        /// Defines the searchResults
        /// </summary>
        private ObservableCollection<ISearchResult> searchResults;

        /// <summary>
        /// Defines the selecteditem
        /// </summary>
        private ISearchResult selectedItem;

        /// <summary>
        /// Defines the m_isMoreClick
        /// </summary>
        private bool m_isMoreClick;

        /// <summary>
        /// Defines the m_isMoreTextVisible
        /// </summary>
        private Visibility m_isMoreTextVisible;

        /// <summary>
        /// Defines the inputData
        /// </summary>
        private SmartSearchInput inputData;

        /// <summary>
        /// Initializes a new instance of the <see cref="OpenNowIPO"/> class.
        /// </summary>
        public OpenNowIPO()
        {
            // Created once and never replaced, so Result always hands out this same instance, and
            // Clear and Add act on it in place with collection-change events for a bound view.
            this.searchResults = new ObservableCollection<ISearchResult>();
        }

        /// <summary>
        /// Defines the PropertyChanged
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                // Subscribes without a lock. It snapshots the delegate, combines the new handler
                // into it, and stores the result only if the field still holds the snapshot; if
                // another thread changed it meanwhile, CompareExchange returns the newer value and
                // the loop retries with that.
                PropertyChangedEventHandler propertyChanged = this.propertyChanged;
                PropertyChangedEventHandler propertyChangedEventHandler1;

                do
                {
                    propertyChangedEventHandler1 = propertyChanged;
                    PropertyChangedEventHandler propertyChangedEventHandler2 = (PropertyChangedEventHandler)PropertyChangedEventHandler.Combine(propertyChangedEventHandler1, value);
                    propertyChanged = System.Threading.Interlocked.CompareExchange(ref this.propertyChanged, propertyChangedEventHandler2, propertyChangedEventHandler1);
                } while ((object)propertyChanged != (object)propertyChangedEventHandler1);
            }
            remove
            {
                // Unsubscribes with the same compare-and-retry loop using Delegate.Remove;
                // removing a handler that was never added leaves the delegate as it was.
                PropertyChangedEventHandler propertyChanged = this.propertyChanged;
                PropertyChangedEventHandler propertyChangedEventHandler1;

                do
                {
                    propertyChangedEventHandler1 = propertyChanged;
                    PropertyChangedEventHandler propertyChangedEventHandler2 = (PropertyChangedEventHandler)System.Delegate.Remove(propertyChangedEventHandler1, value);
                    propertyChanged = System.Threading.Interlocked.CompareExchange(ref this.propertyChanged, propertyChangedEventHandler2, propertyChangedEventHandler1);
                } while ((object)propertyChanged != (object)propertyChangedEventHandler1);
            }
        }

        /// <summary>
        /// The OnPropertyChanged
        /// </summary>
        /// <param name="propertyName">The propertyName<see cref="string"/></param>
        public void OnPropertyChanged(string propertyName)
        {
            // Does nothing when no handler is subscribed; every setter and RefreshResultState
            // route their notifications through here.
            if (this.propertyChanged != null)
                this.propertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Gets the Header
        /// </summary>
        public string Header
        {
            get
            {
                return SS_Headers.IPO;
            }
        }

        /// <summary>
        /// Gets the ModuleName
        /// </summary>
        public SS_Modules ModuleName
        {
            get
            {
                return SS_Modules.OPENNOWIPO;
            }
        }

        /// <summary>
        /// Gets the Priority
        /// </summary>
        public int Priority
        {
            get
            {
                return 17;
            }
        }

        /// <summary>
        /// Gets the Result
        /// </summary>
        public ObservableCollection<ISearchResult> Result
        {
            get
            {
                return this.searchResults;
            }
        }

        /// <summary>
        /// Gets or sets the SelectedItem
        /// </summary>
        public ISearchResult SelectedItem
        {
            get
            {
                return this.selectedItem;
            }
            set
            {
                this.selectedItem = value;
                this.OnPropertyChanged("SelectedItem");
            }
        }

        /// <summary>
        /// Gets the IsVisible
        /// </summary>
        public Visibility IsVisible
        {
            get
            {
                // Visible when there are results, or when a matching module was requested and
                // nothing came back, so the section can show its no-records state. For example,
                // input holding an IPO module with zero results gives Visible, while null
                // InputData with zero results gives Collapsed.
                if (this.searchResults.Count != 0 || this.IsNoRecordsFound)
                    return Visibility.Visible;
                else
                    return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsMoreClick
        /// </summary>
        public bool IsMoreClick
        {
            get
            {
                return this.m_isMoreClick;
            }
            set
            {
                // Raises the notification even when the value is unchanged. While true,
                // FillSearchResults adds every returned item instead of stopping at three.
                this.m_isMoreClick = value;
                this.OnPropertyChanged("IsMoreClick");
            }
        }

        /// <summary>
        /// Gets or sets the IsMoreTextVisible
        /// </summary>
        public Visibility IsMoreTextVisible
        {
            get
            {
                return this.m_isMoreTextVisible;
            }
            set
            {
                this.m_isMoreTextVisible = value;
                this.OnPropertyChanged("IsMoreTextVisible");
            }
        }

        /// <summary>
        /// Gets or sets the InputData
        /// </summary>
        public SmartSearchInput InputData
        {
            get
            {
                return this.inputData;
            }
            set
            {
                this.inputData = value;
                this.OnPropertyChanged("InputData");
            }
        }

        /// <summary>
        /// Gets a value indicating whether IsNoRecordsFound
        /// </summary>
        public bool IsNoRecordsFound
        {
            get
            {
                // True only when InputData names a module this section answers to and the list is
                // empty; it is computed on each read, so bindings update only when
                // RefreshResultState raises it.
                var modulesdata = this.GetSearchModule();
                if (modulesdata == null || this.searchResults.Count() != 0)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// The GetKeywords
        /// </summary>
        /// <param name="aliasName">The aliasName<see cref="string"/></param>
        /// <returns>The <see cref="List{KeywordDetail}"/></returns>
        public List<KeywordDetail> GetKeywords(string aliasName)
        {
            // Keyword lookup is not offered by this module; both keyword members always throw
            // NotSupportedException.
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// The LoadKeywords
        /// </summary>
        public void LoadKeywords()
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// The UpdateResult
        /// </summary>
        /// <param name="data">The data<see cref="SmartSearchInput"/></param>
        /// <param name="isMore">The isMore<see cref="bool"/></param>
        public void UpdateResult(SmartSearchInput data, bool isMore)
        {
            try
            {
                // Each search starts from an empty list with the more text hidden and no result
                // marked available; only the request path sets m_isResultAvailable back to true.
                this.searchResults.Clear();
                this.InputData = data;
                this.IsMoreTextVisible = Visibility.Collapsed;
                this.m_isResultAvailable = false;
                // InputData is assigned first because GetSearchModule reads the property, not the
                // data argument.
                var modulesdata = this.GetSearchModule();
                if (modulesdata != null)
                {
                    // A focused-module search sends no request, leaving the list empty and
                    // m_isResultAvailable false.
                    if (!data.IsFocusedModule)
                    {
                        // When the input holds exactly one module and it is OPENNOWIPO or EVENTS
                        // rather than IPO, the section switches to the full list. For example,
                        // Modules holding only OPENNOWIPO with isMore false sets IsMoreClick true;
                        // Modules holding only IPO, or several modules, takes the else branch.
                        if (data.Modules.Count == 1 && modulesdata.ModuleName != SS_Modules.IPO)
                        {
                            if (!isMore && !this.IsMoreClick)
                            {
                                this.IsMoreClick = true;
                            }
                        }
                        else if (!isMore)
                        {
                            // Unless the caller asked for more, a full-list state left by an
                            // earlier search drops back to the three-item limit; with isMore true
                            // the current IsMoreClick is kept.
                            if (this.IsMoreClick == true)
                            {
                                this.IsMoreClick = false;
                            }
                        }

                        this.m_isResultAvailable = true;
                        this.SendSearchRequest();
                    }
                }

                // Reached on every path that does not throw, including null or unmatched input, so
                // the computed properties are re-evaluated.
                this.RefreshResultState();
            }
            catch (System.Exception ex)
            {
                // An exception ends the update and is only logged; RefreshResultState is skipped
                // on this path.
                SSUtility.Log("" + ex.Message + "" + ex.StackTrace, LogType.Exception);
            }
        }

        /// <summary>
        /// The RefreshResultState
        /// </summary>
        private void RefreshResultState()
        {
            // Only ever turns the more text on; hiding it happens at the start of UpdateResult.
            // The two computed properties are then raised because they have no setters.
            if (this.IsMoreClick)
            {
                this.IsMoreTextVisible = Visibility.Visible;
            }

            this.OnPropertyChanged("IsNoRecordsFound");
            this.OnPropertyChanged("IsVisible");
        }

        /// <summary>
        /// The SendSearchRequest
        /// </summary>
        private void SendSearchRequest()
        {
            // Sends this section's module identifier and userIdData to the request callback; with
            // no callback registered, nothing is sent.
            if (SSUtility.OnSendSearchNewsReq != null)
            {
                SSUtility.OnSendSearchNewsReq(SS_Modules.OPENNOWIPO, this.userIdData);
            }
        }

        /// <summary>
        /// The FillSearchResults
        /// </summary>
        public void FillSearchResults()
        {
            try
            {
                var simple = new List<ISearchResult>();
                if (SSUtility.OnSearchInNews != null)
                {
                    // The callback's list replaces the empty default; a null or empty return adds
                    // nothing.
                    simple = SSUtility.OnSearchInNews(m_isResultAvailable, this.IsMoreClick, SS_Modules.OPENNOWIPO, this.userIdData);
                    if (simple != null)
                        if (simple.Count > 0)
                        {
                            foreach (var news in simple)
                            {
                                // Caps the list at three unless IsMoreClick is set. With five
                                // items and IsMoreClick false, three are added, and the fourth
                                // finds Count equal to 3, shows the more text and stops; with
                                // IsMoreClick true, all five are added. The list is not cleared
                                // here, so items already present count toward the three.
                                if (this.searchResults.Count == 3)
                                {
                                    if (!this.IsMoreClick)
                                    {
                                        this.IsMoreTextVisible = Visibility.Visible;
                                        break;
                                    }
                                }

                                this.searchResults.Add(news);
                            }
                        }
                }

                this.RefreshResultState();
            }
            catch (System.Exception ex)
            {
                SSUtility.Log("" + ex.Message + "" + ex.StackTrace, LogType.Exception);
            }
        }

        /// <summary>
        /// The ClearResult
        /// </summary>
        public void ClearResult()
        {
            // With InputData null, GetSearchModule finds nothing, so IsNoRecordsFound is false and
            // IsVisible becomes Collapsed. IsMoreClick is cleared before the refresh so the more
            // text is not turned on again, but IsMoreTextVisible keeps its current value.
            this.searchResults.Clear();
            this.InputData = null;
            this.IsMoreClick = false;
            this.RefreshResultState();
        }

        /// <summary>
        /// The GetSearchModule
        /// </summary>
        /// <returns>The <see cref="SearchModule"/></returns>
        private SearchModule GetSearchModule()
        {
            try
            {
                // Returns null when there is no input or it lists no modules; otherwise returns
                // the first module named OPENNOWIPO, IPO or EVENTS, or null if none matches.
                if (this.InputData != null)
                {
                    if (this.InputData.Modules.Count > 0)
                    {
                        return this.InputData.Modules.FirstOrDefault(d => d.ModuleName == SS_Modules.OPENNOWIPO || d.ModuleName == SS_Modules.IPO || d.ModuleName == SS_Modules.EVENTS);
                    }
                }

                return null;
            }
            catch (System.Exception ex)
            {
                // Errors while scanning the modules are logged and treated as no matching module.
                SSUtility.Log("" + ex.Message + "" + ex.StackTrace, LogType.Exception);
                return null;
            }
        }
    }
}
