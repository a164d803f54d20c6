/*
 * Builds the global market-watch section of the smart-search results and exposes its state to
 * bound views through INotifyPropertyChanged. UpdateResult stores the incoming SmartSearchInput
 * and looks for a GLOBALMARKETWATCH or MARKETWATCH entry among its modules. It then pulls this
 * module's records from SSUtility.GetSearchData and copies the SS_MarketWatchModel items into
 * Result, keeping only those matching a scrip code when the input carries one. Unless IsMoreClick
 * is set, the list stops at three items and the "more" indicator is shown. IsNoRecordsFound and
 * IsVisible are computed from InputData and Result on every read, so views see them correctly only
 * after RaiseModulePropertyChanges announces the change.
 */
using Pelralix.TradeTiger.SmartSearch;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows;
using System.Linq;

namespace Pelralix.TradeTiger.SmartSearch
{
    internal class GlobalMarketWatchModule : INotifyPropertyChanged, IModule
    {
        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties

        public SS_Modules ModuleName
        {
            get { return SS_Modules.GLOBALMARKETWATCH; }
        }

        public int Priority
        {
            get { return 29; }
        }

        public string Header
        {
            get { return Constants.LOCAL_MARKETWATCH; }
        }

        public ObservableCollection<ISearchResult> Result
        {
            get { return globalMarketWatch; }
        }

        ISearchResult selectedItem;
        public ISearchResult SelectedItem
        {
            get { return selectedItem; }
            set { selectedItem = value; RaisePropertyChanged("SelectedItem"); }
        }

        public Visibility IsVisible
        {
            // Visible when there is at least one result, or when the empty-state case in
            // IsNoRecordsFound applies, so a section that was searched but found nothing can still
            // be displayed.
            get { return (Result.Count > 0 || IsNoRecordsFound) ? Visibility.Visible : Visibility.Collapsed; }
        }

        /// <summary>
        /// When true, UpdateResult lifts the three-item cap and RaiseModulePropertyChanges forces
        /// the more indicator visible. UpdateResult changes it only when isMore is false, so a
        /// "more" request keeps the previous value.
        /// </summary>
        bool isMoreClick;
        public bool IsMoreClick
        {
            get { return isMoreClick; }
            set { isMoreClick = value; RaisePropertyChanged("IsMoreClick"); }
        }

        Visibility isMoreTextVisible;
        public Visibility IsMoreTextVisible
        {
            get { return isMoreTextVisible; }
            set { isMoreTextVisible = value; RaisePropertyChanged("IsMoreTextVisible"); }
        }

        SmartSearchInput inputData;
        public SmartSearchInput InputData
        {
            get { return inputData; }
            set { inputData = value; RaisePropertyChanged("InputData"); }
        }

        public bool IsNoRecordsFound
        {
            get
            {
                // True only when an input is present, the input is not marked IsFocusedModule,
                // nothing was found and the input lists a market-watch module. Every other case
                // returns false, including no input at all.
                if (InputData != null)
                {
                    if (InputData.IsFocusedModule || Result.Count != 0)
                    {
                        return false;
                    }

                    var mw = GetMarketWatch();
                    if (mw == null)
                    {
                        return false;
                    }

                    return true;
                }

                return false;
            }
        }

        

        #endregion

        #region Private Variables

        /// <summary>
        /// Created once in the constructor and afterwards only cleared and refilled, so a view
        /// bound to Result keeps the same collection instance.
        /// </summary>
        private ObservableCollection<ISearchResult> globalMarketWatch;

        #endregion

        #region Constructors

        public GlobalMarketWatchModule()
        {
            globalMarketWatch = new ObservableCollection<ISearchResult>();            
        }

        #endregion

        #region Methods

        /// <summary>
        /// Notifies subscribers synchronously on the calling thread; with no subscribers nothing
        /// happens.
        /// </summary>
        public void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public List<KeywordDetail> GetKeywords(string aliasName)
        {
            throw new NotSupportedException();
        }

        public void LoadKeywords()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Rebuilds Result from scratch for one search input. isMore marks a request to expand the
        /// list and prevents the IsMoreClick flag from being changed. A null data leaves Result
        /// empty, because GetMarketWatch then finds no module and the loading block is skipped.
        /// </summary>
        public void UpdateResult(SmartSearchInput data, bool isMore)
        {
            try
            {
                // Clearing before any check means each early exit below leaves an empty list
                // rather than rows from the previous search.
                globalMarketWatch.Clear();
                InputData = data;
                IsMoreTextVisible = Visibility.Collapsed;

                string strBSEScripCode = string.Empty;

                SearchModule gmwObj = GetMarketWatch();
                if (gmwObj != null)
                {
                    // Loads only when the input is not marked IsFocusedModule, or when it carries
                    // a LoadGlobalScriplist parameter that asks for the list anyway.
                    if (!data.IsFocusedModule || data.Params.ContainsKey(SS_Params.LoadGlobalScriplist))
                    {
                        if (SSUtility.GetSearchData != null)
                        {
                            // If the input holds exactly one module and it isn't MARKETWATCH, the
                            // full list is turned on; any other combination turns it off. Both
                            // branches act only when isMore is false. Example: Modules holding
                            // just GLOBALMARKETWATCH with isMore false sets IsMoreClick true, so
                            // every match is listed.
                            if (data.Modules.Count == 1 && gmwObj.ModuleName != SS_Modules.MARKETWATCH)
                            {
                                if (!isMore)
                                {
                                    if (!IsMoreClick) { IsMoreClick = true; }
                                }
                            }
                            else
                            {                                
                                if (!isMore)
                                {
                                    if (IsMoreClick) { IsMoreClick = false; }
                                }
                            }
                                
                         
                            if (data.Params.ContainsKey(SS_Params.LoadGlobalScriplist))
                            {
                                // The cast expects the parameter value to be a string; any other
                                // type throws, and the catch below logs it.
                                strBSEScripCode = (string)data.Params[SS_Params.LoadGlobalScriplist];
                            }

                            // An Exchange parameter without a LoadGlobalScriplist parameter ends
                            // the update with an empty list, though notifications are still
                            // raised.
                            if (data.Params.ContainsKey(SS_Params.Exchange))
                            {
                                if (!data.Params.ContainsKey(SS_Params.LoadGlobalScriplist))
                                {
                                    RaiseModulePropertyChanges();
                                    return;
                                }
                            }                            
                            
                            // The GetSearchData delegate is invoked with this module's name and a
                            // null second argument, and its records are walked one by one.
                            var results = SSUtility.GetSearchData(this.ModuleName, null).GetEnumerator();
                            while (results.MoveNext())
                            {
                                // The cap is checked before the next record is examined, so the
                                // more indicator appears only when a fourth record exists, even
                                // one the filter would skip. Example: with five records, no filter
                                // and IsMoreClick false, three are added and the fourth iteration
                                // sets IsMoreTextVisible and stops.
                                if (globalMarketWatch.Count == 3)
                                {
                                    if (!IsMoreClick)
                                    {
                                        IsMoreTextVisible = Visibility.Visible;
                                        break;
                                    }
                                }

                                // Records of any other type yield null from the as cast and are
                                // skipped.
                                SS_MarketWatchModel global = results.Current as SS_MarketWatchModel;

                                if (global != null)
                                {
                                    if (SSUtility.IsBlank(strBSEScripCode))
                                    {
                                        globalMarketWatch.Add(global);
                                    }
                                    else
                                    {
                                        // The record's code passes through
                                        // ShowHelper.GetLowerCase, while the parameter value is
                                        // compared as given.
                                        if (ShowHelper.GetLowerCase(global.BSEScripCode) == strBSEScripCode)
                                        {
                                            globalMarketWatch.Add(global);
                                        }
                                    }
                                }

                            }

                        }
                    }
                }

                RaiseModulePropertyChanges();
            }
            catch (Exception ex)
            {
                // Any exception is logged and swallowed. Result may then hold a partial list, with
                // no change notification raised for it.
                CommonFunctions.WriteLog(Constants.LOG_FROM_METHOD + ex.StackTrace + Constants.EXCEPTION + ex.Message, LogType.Exception);
            }
        }

        /// <summary>
        /// Result and IsNoRecordsFound are announced after each change because IsNoRecordsFound is
        /// computed on read. When IsMoreClick is true, the more indicator is forced visible even
        /// with three or fewer items.
        /// </summary>
        private void RaiseModulePropertyChanges()
        {
            if (IsMoreClick)
            {
                IsMoreTextVisible = Visibility.Visible;
            }

            RaisePropertyChanged("Result");
            RaisePropertyChanged("IsNoRecordsFound");
        }

        /// <summary>
        /// Resets to the empty state. With InputData null, IsNoRecordsFound reports false, and
        /// IsMoreClick returns to the capped mode.
        /// </summary>
        public void ClearResult()
        {
           globalMarketWatch.Clear();
            InputData = null;            
            IsMoreClick = false;
            RaiseModulePropertyChanges();
        }

        // To Get MarketWatch module from the search input
        private SearchModule GetMarketWatch()
        {
            try
            {
                if (InputData != null)
                {
                    if (InputData.Modules.Count > 0)
                    {
                        // Returns the first module in list order named GLOBALMARKETWATCH or
                        // MARKETWATCH. It returns null when there is no input, no modules or no
                        // match, and also returns null, after logging, if the lookup throws.
                        return InputData.Modules.FirstOrDefault(m => m.ModuleName == SS_Modules.GLOBALMARKETWATCH 
                                                                     || m.ModuleName == SS_Modules.MARKETWATCH);
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                CommonFunctions.WriteLog(Constants.LOG_FROM_METHOD + ex.StackTrace + Constants.EXCEPTION + ex.Message, LogType.Exception);
                return null;
            }
        }
        #endregion
    }
}
