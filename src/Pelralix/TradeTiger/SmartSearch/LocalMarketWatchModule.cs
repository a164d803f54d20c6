/*
 * Fills the local market-watch section of the smart-search results and exposes its state to bound
 * views via INotifyPropertyChanged. UpdateResult keeps the SmartSearchInput, looks for a
 * LOCALMARKETWATCH or MARKETWATCH module in it and requests this module's records through
 * SSUtility.GetSearchData. It adds them to Result, keeping only those whose scrip code matches a
 * LoadLocalScriplist parameter when one is given. Unless IsMoreClick is set, at most three records
 * are listed and IsMoreTextVisible signals that more exist. IsVisible and IsNoRecordsFound are
 * recalculated from InputData and Result on each read, and RaiseModulePropertyChanges tells the
 * view to re-read them after each update or clear.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows;
using System.Linq;

namespace Pelralix.TradeTiger.SmartSearch
{
    internal class LocalMarketWatchModule : INotifyPropertyChanged, IModule
    {
        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties

        public SS_Modules ModuleName
        {
            get { return SS_Modules.LOCALMARKETWATCH; }
        }

        public int Priority
        {
            get { return 28; }
        }

        public string Header
        {
            get { return Constants.LOCAL_MARKETWATCH; }
        }

        public ObservableCollection<ISearchResult> Result
        {
            get { return marketWatch; }
        }

        ISearchResult selectedItem;
        public ISearchResult SelectedItem
        {
            get { return selectedItem; }
            set { selectedItem = value; RaisePropertyChanged("SelectedItem"); }
        }

        public Visibility IsVisible        
        {
            // Shows the section whenever it holds a record, and also in the empty-state case, so a
            // search that found nothing here can still be displayed.
            get { return (Result.Count > 0 || IsNoRecordsFound) ? Visibility.Visible : Visibility.Collapsed; }
        }

        /// <summary>
        /// True removes the three-record limit in UpdateResult and makes RaiseModulePropertyChanges
        /// show the more indicator. It is changed only on calls where isMore is false.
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
                // False without input. With input, it is true only when the input is not marked
                // IsFocusedModule, Result is empty and a LOCALMARKETWATCH or MARKETWATCH module is
                // listed.
                if(InputData != null)
                {
                    if(InputData.IsFocusedModule || Result.Count != 0)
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
        /// Assigned once in the constructor and then only cleared and refilled, so bindings to
        /// Result keep seeing the same instance.
        /// </summary>
        private ObservableCollection<ISearchResult> marketWatch;

        #endregion

        #region Constructors

        public LocalMarketWatchModule()
        {
            marketWatch = new ObservableCollection<ISearchResult>();            
        }

        #endregion
        
        #region Methods

        /// <summary>
        /// Invokes subscribers synchronously; it does nothing when none are attached.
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
        /// Replaces the listed records for a new search input. isMore true stands for an expand
        /// request and leaves IsMoreClick as it was. With null data, GetMarketWatch returns null,
        /// so the list simply stays empty.
        /// </summary>
        public void UpdateResult(SmartSearchInput data, bool isMore)
        {
            try
            {   
                // The list is emptied before any condition is tested, so each early return leaves
                // no stale rows behind.
                if(Result.Count > 0)
                {
                    Result.Clear();
                }
                InputData = data;
                
                IsMoreTextVisible = Visibility.Collapsed;

                string strBSEScripCode = string.Empty;

                var lmwObj = GetMarketWatch();
                if (lmwObj != null)
                {
                    // Records are fetched only if the input is not marked IsFocusedModule or
                    // carries a LoadLocalScriplist parameter.
                    if (!data.IsFocusedModule || data.Params.ContainsKey(SS_Params.LoadLocalScriplist))
                    {
                        if (SSUtility.GetSearchData != null)
                        {
                            // A lone module other than MARKETWATCH switches to the uncapped list;
                            // otherwise the cap returns. Example: Modules holding only
                            // LOCALMARKETWATCH, with isMore false, sets IsMoreClick true.
                            if (data.Modules.Count == 1 && lmwObj.ModuleName != SS_Modules.MARKETWATCH)
                            {
                                if (!isMore)
                                {
                                    if (!IsMoreClick)
                                    {
                                        IsMoreClick = true;
                                    }
                                }
                            }
                            else
                            {                               
                                if (!isMore)
                                {
                                    if (IsMoreClick)
                                    {
                                        IsMoreClick = false;
                                    }
                                }
                            }                        

                            if (data.Params.ContainsKey(SS_Params.LoadLocalScriplist))
                            {
                                // The value is cast to string; a value of another type throws and
                                // ends up in the log through the catch below.
                                strBSEScripCode = (string)data.Params[SS_Params.LoadLocalScriplist];
                            }

                            // Exchange given without LoadLocalScriplist returns at once, leaving
                            // Result empty but still raising the change notifications.
                            if (data.Params.ContainsKey(SS_Params.Exchange))
                            {
                                if (!data.Params.ContainsKey(SS_Params.LoadLocalScriplist))
                                {
                                    RaiseModulePropertyChanges();
                                    return;
                                }
                            }
                            
                            // Asks the GetSearchData delegate for this module's records, passing
                            // null as the second argument, and iterates them.
                            var results = SSUtility.GetSearchData(this.ModuleName, null).GetEnumerator();
                            while (results.MoveNext())
                            {  
                                // Checked before each further record, so reaching three records
                                // only stops the loop, and shows the more indicator, once another
                                // record is actually present. Example: four unfiltered records
                                // with IsMoreClick false list three and set IsMoreTextVisible to
                                // Visible.
                                if (Result.Count == 3)
                                {
                                    if (!IsMoreClick)
                                    {
                                        IsMoreTextVisible = Visibility.Visible;
                                        break;
                                    }
                                }

                                SS_MarketWatchModel local = results.Current as SS_MarketWatchModel;

                                if(SSUtility.IsBlank(strBSEScripCode))
                                {
                                    Result.Add(local);
                                }
                                else
                                {
                                    if(local != null)
                                    {
                                        // When filtering, a record counts only if it is an
                                        // SS_MarketWatchModel whose code, after
                                        // ShowHelper.GetLowerCase, equals the parameter value as
                                        // given.
                                        if (ShowHelper.GetLowerCase(local.BSEScripCode) == strBSEScripCode)
                                        {
                                            Result.Add(local);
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
                // Exceptions are written to the log and not rethrown, and a partly filled Result
                // is left without notifications.
                CommonFunctions.WriteLog(Constants.LOG_FROM_METHOD + ex.StackTrace + Constants.EXCEPTION + ex.Message, LogType.Exception);
            }
        }

        /// <summary>
        /// IsNoRecordsFound has no stored value, so it must be announced after every change to
        /// Result or InputData. IsMoreClick true forces the more indicator on.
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

        public void ClearResult()
        {
            // Clears the list, drops the input and returns to the three-record mode before
            // notifying, so IsNoRecordsFound then reads false.
            Result.Clear();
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
                        // Picks the first module named LOCALMARKETWATCH or MARKETWATCH. The result
                        // is null for no input, an empty module list, no match or a thrown
                        // exception, which is logged.
                        return InputData.Modules.FirstOrDefault(m => m.ModuleName == SS_Modules.LOCALMARKETWATCH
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
