/*
 * Fills the stock-idea section of smart search from research lookups. UpdateResult clears the
 * list, stores the input, then picks a lookup. If any requested module is RESEARCH, STOCKIDEA or
 * STOCKIDEANEW, it searches by scrip name, call type and idea type taken from the parameters.
 * Otherwise, if scrips are given, it searches by the first scrip's token. OnSearchInResearch calls
 * the SSUtility.OnSearchInResearch delegate and turns each returned item into an
 * SS_StockIdeaModel, stopping at three unless more are requested. NotifyResultState then refreshes
 * IsNoRecordsFound and IsVisible, both computed from Result and the stored InputData.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace Pelralix.TradeTiger.SmartSearch
{
    using Pelralix.TradeTiger.Global;
    using System.Windows;

    class StockIdeaModule : INotifyPropertyChanged, IModule
    {
        private ObservableCollection<ISearchResult> searchResult;
        private ISearchResult selectedItem;
        private bool isMoreClicked;
        private Visibility isMoreText;
        private SmartSearchInput inputData;

        public StockIdeaModule()
        {
            searchResult = new ObservableCollection<ISearchResult>();
        }

        #region " Variable Definition "

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnNotify(string propertyName)
        {
            if (this.PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region " Methods "
        public ObservableCollection<ISearchResult> Result
        {
            get
            {
                return searchResult;
            }
        }



        public ISearchResult SelectedItem
        {
            get
            {
                return selectedItem;
            }
            set
            {
                selectedItem = value;
                OnNotify("SelectedItem");
            }
        }

        /// <summary>
        /// Visible when there are results or when IsNoRecordsFound holds. An empty list therefore
        /// stays shown while InputData carries a STOCKIDEA module entry.
        /// </summary>
        public Visibility IsVisible
        {
            get
            {
                if(this.Result.Count > 0 || IsNoRecordsFound)
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }

        public bool IsMoreClick
        {
            get
            {
                return isMoreClicked;
            }
            set
            {
                isMoreClicked = value;
                OnNotify("IsMoreClick");
            }
        }

        public Visibility IsMoreTextVisible
        {
            get
            {
                return isMoreText;
            }
            set
            {
                isMoreText = value;
                OnNotify("IsMoreTextVisible");
            }
        }

        public string Header
        {
            get
            {
                return StringResources.SSStockIdea;
            }
        }

        public SS_Modules ModuleName
        {
            get
            {
                return SS_Modules.STOCKIDEA;
            }
        }

        public int Priority
        {
            get
            {
                return 5;
            }
        }

        public SmartSearchInput InputData
        {
            get
            {
                return inputData;
            }
            set
            {
                inputData = value;
                OnNotify("InputData");
            }
        }

        public bool IsNoRecordsFound
        {
            get
            {
                // True only when InputData contains a STOCKIDEA module entry and Result is empty.
                // After ClearResult nulls InputData, this turns false.
                if((SearchModule) != null && this.Result.Count == 0)
                {
                    return true;
                }
                return false;
            }
        }
        #endregion

        #region " Methods "
        public void UpdateResult(SmartSearchInput data, bool isMore)
        {
            // OnSearchInResearch only appends to the list, so it is emptied first to stop results
            // from earlier searches from piling up.
            searchResult.Clear();
            InputData = data;
            // Hidden up front; it is shown again either by the three-item cap inside
            // OnSearchInResearch or by NotifyResultState when IsMoreClick is set.
            IsMoreTextVisible = Visibility.Collapsed;


            if(data.Modules.Any(dt => dt.Module == SS_Modules.RESEARCH || dt.Module == SS_Modules.STOCKIDEA || dt.Module == SS_Modules.STOCKIDEANEW))
            {
                // A missing key yields an empty string, and that empty string is passed to the
                // lookup as is.
                string scripName = data.Params.ContainsKey(SS_Params.ScripName) ? data.Params[SS_Params.ScripName] : string.Empty;
                string callType = data.Params.ContainsKey(SS_Params.ResearchCall) ? data.Params[SS_Params.ResearchCall] : string.Empty;
                string stockIdeaType = data.Params.ContainsKey(SS_Params.StockIdeaType) ? data.Params[SS_Params.StockIdeaType] : string.Empty;

                if (!string.IsNullOrEmpty(stockIdeaType))
                {
                    // Enum.Parse throws ArgumentException for text that names no SS_StockIdeaType
                    // member. A member other than the three handled cases adds no results.
                    switch(((SS_StockIdeaType)Enum.Parse(typeof(SS_StockIdeaType), stockIdeaType)))
                    {
                        case SS_StockIdeaType.BOOKED:
                            {
                                OnSearchInResearch(Constants.ResearchType.BOOKED, true, isMoreClicked, scripName, callType);
                                break;
                            }
                        case SS_StockIdeaType.NEW:
                            {
                                OnSearchInResearch(Constants.ResearchType.NEW, true, isMoreClicked, scripName, callType);
                                break;
                            }
                        case SS_StockIdeaType.ALL:
                            {
                                OnSearchInResearch(Constants.ResearchType.ALL, true, isMoreClicked, scripName, callType);
                                break;
                            }
                    }
                }
                else
                {
                    // With no idea type given, the lookup falls back to NEW research.
                    OnSearchInResearch(Constants.ResearchType.NEW, true, isMoreClicked, scripName, callType);
                }                
            }
            else if(data.Scrips.Count > 0)
            {
                // Example: scrips present, first module WATCHLIST, not focused. No lookup is made;
                // only the result state is raised. A MARKETDEPTH first module, a focused request
                // or an empty module list goes on to search.
                if(data.Modules.Count > 0 && 
                   !data.IsFocusedModule && 
                   data.Modules.First().Module != SS_Modules.MARKETDEPTH)
                {
                    NotifyResultState();
                    return;
                }
                // Passes false for byMsdn and the first scrip's token as the only data item,
                // instead of a name and a call type.
                OnSearchInResearch(Constants.ResearchType.NEW, false, isMoreClicked, data.Scrips.First().ScripToken);
            }
            NotifyResultState();
        }

        private void NotifyResultState()
        {
            // When more results were requested, the More text is shown whatever the result count.
            if(IsMoreClick)
            {
                IsMoreTextVisible = Visibility.Visible;
            }
            // Both values are derived, so they are raised by name after Result and InputData
            // change.
            OnNotify("IsNoRecordsFound");
            OnNotify("IsVisible");
        }

        /// <summary>
        /// The data array is handed to the delegate in the order the caller gives: scrip name then
        /// call type, or a single scrip token.
        /// </summary>
        private void OnSearchInResearch(Constants.ResearchType type, bool byMsdn, bool getMore, params object[] data)
        {
            List<ResearchSmartSearch> ideaList = new List<ResearchSmartSearch>();

            // If no lookup delegate is attached, nothing is added and the list stays empty.
            if(SSUtility.OnSearchInResearch != null){
                ideaList = SSUtility.OnSearchInResearch(type, byMsdn, data);                
                if(ideaList != null)
                {
                    if(ideaList.Count > 0)
                    {
                        foreach(ResearchSmartSearch item in ideaList)
                        {
                            // The cap is checked before each add. Example: five ideas with getMore
                            // false add three, then the fourth shows the More text and ends the
                            // loop.
                            if(this.Result.Count == 3 && !getMore)
                            {
                                IsMoreTextVisible = Visibility.Visible;
                                break;
                            }
                            // StopLoss and ThreeMonthStopLoss are rounded to two places before
                            // becoming text, for example 101.456 becomes "101.46". Target is
                            // converted to text without rounding.
                            searchResult.Add(new SS_StockIdeaModel
                                                 {                                                 
                                                     Call = item.Call,
                                                     Target = Convert.ToString(item.Target),
                                                     StopLoss = Math.Round(Convert.ToDecimal(item.StopLoss), 2).ToString(),
                                                     ThreeMonthStopLoss = Math.Round(Convert.ToDecimal(item.ThreeMonthStopLoss), 2).ToString(),
                                                     Scripname = item.ScripName
                                                 });
                        }
                    }
                }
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
        /// Resetting IsMoreClick keeps NotifyResultState from showing the More text. Nulling
        /// InputData makes IsNoRecordsFound false, so IsVisible reports Collapsed.
        /// </summary>
        public void ClearResult()
        {
            searchResult.Clear();
            IsMoreClick = false;
            InputData = null;
            NotifyResultState();
        }

        /// <summary>
        /// Returns the first STOCKIDEA entry in InputData.Modules, or null when there is no input,
        /// no modules or no such entry. Any exception is logged with its stack trace and treated as
        /// null.
        /// </summary>
        private SearchModule SearchModule
        {
            get
            {
                try
                {
                    if (this.InputData != null)
                    {
                        return (this.InputData.Modules.Count > 0) ? this.InputData.Modules.FirstOrDefault(dt => dt.Module == SS_Modules.STOCKIDEA)
                                                                                                           : null;
                    }
                    return null;
                }
                catch (Exception ex)
                {
                    SSUtility.Log(ex + StringResources.DotStackTrace + ex.StackTrace, LogType.Exception);
                    return null;
                }
            }
        }
        #endregion
    }
}
