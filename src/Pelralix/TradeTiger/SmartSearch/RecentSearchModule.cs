/*
 * Keeps a most-recent-first list of scrip descriptions the user has searched for, shown as a
 * smart-search section only while the search text is empty. UpdateResult takes the first scrip of
 * each non-blank search, moves it to the top, drops any older copy and trims the list to fifteen
 * entries. IsTextEmpty is called as the text changes to toggle visibility. SaveState and LoadState
 * turn the list into plain strings and back so the caller can store and restore it. The casts in
 * UpdateResult, DeleteExisting and SaveState rely on every item in Result being a
 * RecentSearchModel.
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
    internal class RecentSearchModule : INotifyPropertyChanged, IModule
    {
        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties

        public SS_Modules ModuleName
        {
            get { return SS_Modules.RECENT; }
        }

        public int Priority
        {
            get { return 34; }
        }

        public string Header
        {
            get { return Constants.RECENT_SEARCH; }
        }

        public ObservableCollection<ISearchResult> Result
        {
            get { return recentSearch; }
        }

        ISearchResult selectedItem;
        public ISearchResult SelectedItem
        {
            get { return selectedItem; }
            set { selectedItem = value; RaisePropertyChanged("SelectedItem"); }
        }

        public Visibility IsVisible
        {
            // Needs both stored entries and an empty search text. UpdateResult clears the flag,
            // and IsTextEmpty sets it and announces IsVisible.
            get { return (Result.Count > 0 && IsSearchTextEmpty) ? Visibility.Visible : Visibility.Collapsed; }
        }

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

        /// <summary>
        /// Set to false on every UpdateResult, so the section stays hidden until IsTextEmpty next
        /// reports blank text.
        /// </summary>
        bool isSearchTextEmpty;
        public bool IsSearchTextEmpty
        {
            get { return isSearchTextEmpty; }
            set { isSearchTextEmpty = value; RaisePropertyChanged("IsSearchTextEmpty"); }
        }

        SmartSearchInput inputData;
        public SmartSearchInput InputData
        {
            get { return inputData; }
            set { inputData = value; RaisePropertyChanged("InputData"); }
        }

        public bool IsNoRecordsFound
        {
            // Always false, so this section never reports a no-records state.
            get { return false; } 
        }
        #endregion

        #region Private Variables

        private ObservableCollection<ISearchResult> recentSearch;

        #endregion
        
        #region Constructors

        public RecentSearchModule()
        {
            recentSearch = new ObservableCollection<ISearchResult>();            
        }

        #endregion

        #region Methods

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
        /// Records one search at the top of the list. Example: with [A, B, C], a search whose first
        /// scrip is B removes the old B and inserts it first, giving [B, A, C]. A search for A
        /// leaves the list unchanged.
        /// </summary>
        public void UpdateResult(SmartSearchInput data, bool isMoreData)
        {
            try
            {              
                InputData = data;
                IsMoreTextVisible = Visibility.Collapsed;
                IsSearchTextEmpty = false;

                if (data != null)
                {
                    // Blank raw text, or a search with no scrips, leaves the list as it is; only
                    // the notifications below are raised.
                    if (!SSUtility.IsBlank(data.RawText))
                    {
                        if (data.Scrips.Count > 0)
                        {
                            string scrip = data.Scrips[0].ScripDescription;
                            // Only the first scrip of the search is remembered. An empty list
                            // needs no duplicate removal or trimming.
                            if (Result.Count == 0)
                            {
                                //Adding first item                               
                                Result.Add(new RecentSearchModel { Scrip = scrip });
                            }
                            else
                            {
                                // If the scrip already heads the list, nothing is removed or
                                // inserted, so repeating the latest search causes no reordering.
                                if (data.Scrips.First().ScripDescription != ((RecentSearchModel)recentSearch.First()).Scrip)
                                {
                                    DeleteExisting(scrip);
                                    Result.Insert(0, new RecentSearchModel { Scrip = scrip });
                                    // Trimming comes after insertion, so the new entry survives
                                    // and the oldest one at the end is dropped.
                                    RecordHandler();                                    
                                }                               
                            }                             
                        }
                    }
                }

                RaiseModulePropertyChanges();               
            }
            catch (Exception ex)
            {               
                // A failure such as an item that isn't a RecentSearchModel is logged, and the list
                // keeps whatever state it had reached.
                CommonFunctions.WriteLog(Constants.LOG_FROM_METHOD + ex.StackTrace + Constants.EXCEPTION + ex.Message, LogType.Exception);
            }
        }      

        private void RaiseModulePropertyChanges()
        {
            if (IsMoreClick)
            {
                IsMoreTextVisible = Visibility.Visible;
            }
           
            RaisePropertyChanged("Result");
            RaisePropertyChanged("IsNoRecordsFound");
        }      

        private void DeleteExisting(string acc)
        {
            try
            {
                // Only the first entry with the same scrip text is removed. Because UpdateResult
                // always removes before inserting, its own inserts never leave two copies.
                var obj = Result.Where(x => ((RecentSearchModel)x).Scrip == acc).FirstOrDefault();
                if (obj != null)
                {
                    bool issRemoved =  Result.Remove(obj);
                }

            }
            catch (Exception ex)
            {
                CommonFunctions.WriteLog(Constants.LOG_FROM_METHOD + ex.StackTrace + Constants.EXCEPTION + ex.Message, LogType.Exception);
            }
        }
     
        public void IsTextEmpty(string strText)
        {
            // Blank text shows the section, if it has entries; any other text hides it.
            if (SSUtility.IsBlank(strText))
            {
                IsSearchTextEmpty = true;               
            }
            else
            {
                IsSearchTextEmpty = false;              
            }

            RaisePropertyChanged("IsNoRecordsFound");
            RaisePropertyChanged("IsVisible");
        }

        // To store recent search
        public List<string> SaveState()
        {
            // Returns the scrip strings in display order, newest first, which is the order
            // LoadState expects back. It returns null, after logging, if an item cannot be cast.
            try
            {
                List<string> objList = new List<string>();

                for (int i = 0; i < Result.Count; i++)
                {
                    objList.Add(((RecentSearchModel)Result[i]).Scrip);
                }

                return objList;
            }
            catch (Exception ex)
            {
                CommonFunctions.WriteLog(Constants.LOG_FROM_METHOD + ex.StackTrace + Constants.EXCEPTION + ex.Message, LogType.Exception);
                return null;
            }
        }


        // Load recent search
        public void LoadState(List<string> lstScrip)
        {
            // Replaces the whole list, keeping the given order, so element zero becomes the newest
            // entry. A null list throws after the clear, so the list ends up empty and the error
            // is logged.
            try
            {
                Result.Clear();              
                for (int i = 0; i < lstScrip.Count; i++)
                {
                    Result.Add(new RecentSearchModel { Scrip = lstScrip[i] });
                }
                
            }
            catch (Exception ex)
            {
                CommonFunctions.WriteLog(Constants.LOG_FROM_METHOD + ex.StackTrace + Constants.EXCEPTION + ex.Message, LogType.Exception);
            }
        }

        // To store only 15 records
        private void RecordHandler()
        {
            // Removes a single item, which is enough because it runs after each one-item insert.
            // Example: 16 entries become 15, losing the oldest at the end.
            if (Result.Count > 15)
            {
                Result.RemoveAt(Result.Count - 1);
            }
        }

        public void ClearResult()
        {
            // Empties the history and resets the input and the expand flag. IsSearchTextEmpty
            // keeps its value.
            Result.Clear();
            InputData = null;
            IsMoreClick = false;
            RaiseModulePropertyChanges();            
        }

        #endregion
    }
}
