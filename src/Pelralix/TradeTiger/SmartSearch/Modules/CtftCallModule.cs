/*
 * Supplies CTFT call results to the smart search view as an observable list, plus computed
 * visibility flags that a bound view reads through change notifications. UpdateResult clears the
 * list, stores the input and picks a query: an exact search by scrip name and call status when
 * CTFT or RESEARCH is named, otherwise a search keyed by the first scrip's exchange and company
 * code. GetResultOnLocator runs the query through the SSUtility.OnSearchInResearch delegate and
 * keeps three entries unless the full list is wanted. RefreshResult runs last so the computed
 * properties are re-read.
 */
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.SmartSearch;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Visibility = System.Windows.Visibility;
using System.Windows.Threading;

namespace Pelralix.TradeTiger.SmartSearch.Modules
{
    internal class CtftCallModule : System.ComponentModel.INotifyPropertyChanged, IModule
    {
        #region Constructor

        public CtftCallModule() { Result = new ObservableCollection<ISearchResult>(); }

        #endregion Constructor

        #region Events

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(name));
        }

        #endregion Events

        #region Properties

        public ObservableCollection<ISearchResult> Result { get; private set; }

        private ISearchResult _SelectedItem;

        public ISearchResult SelectedItem { get { return _SelectedItem; } set { _SelectedItem = value; OnPropertyChanged("SelectedItem"); } }

        public Visibility IsVisible
        {
            get
            {
                // Shown when there are entries or when the no-records message applies, so a module
                // asked for by name stays visible with an empty list.
                if (Result.Count() != 0 || IsNoRecordsFound)
                    return Visibility.Visible;
                else
                    return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// True means the full list is wanted instead of the first three entries.
        /// </summary>
        private bool _IsMoreClick;

        public bool IsMoreClick
        {
            get
            {
                return _IsMoreClick;
            }
            set
            {
                _IsMoreClick = value;
                OnPropertyChanged("IsMoreClick");
            }
        }

        private Visibility _IsMoreTextVisible;

        public Visibility IsMoreTextVisible { get { return _IsMoreTextVisible; } set { _IsMoreTextVisible = value; OnPropertyChanged("IsMoreTextVisible"); } }

        public string Header { get { return SSConstants.NavigateResult; } }

        public SS_Modules ModuleName
        {
            get { return SS_Modules.CTFT; }
        }

        public int Priority
        {
            get { return 11; }
        }

        private SmartSearchInput _InputData;

        public SmartSearchInput InputData { get { return _InputData; } set { _InputData = value; OnPropertyChanged("InputData"); } }

        public bool IsNoRecordsFound
        {
            get
            {
                // True only when the input names the CTFT module and the list is empty; an empty
                // scrip search without that module gives false.
                if (GetModule() == null || Result.Count() != 0)
                    return false;
                return true;
            }
        }

        #endregion Properties

        #region Methods

        #region public Methods

        public List<KeywordDetail> GetKeywords(string aliasName)
        {
            throw new NotSupportedException();
        }

        public void LoadKeywords()
        {
            throw new NotSupportedException();
        }

        public void UpdateResult(SmartSearchInput data, bool isMore)
        {
            // Everything is reset first, so an input matching neither branch leaves an empty,
            // collapsed module.
            Result.Clear();
            InputData = data;
            IsMoreTextVisible = Visibility.Collapsed;
            // A search naming this module or RESEARCH runs as an exact match on the parameters;
            // missing parameters become empty strings.
            if (data.Modules.Any(d => d.ModuleName == SS_Modules.RESEARCH || d.ModuleName == SS_Modules.CTFT))
            {
                var comp_scrip_name = data.Params.ContainsKey(SS_Params.ScripName) ? data.Params[SS_Params.ScripName] : string.Empty;
                var comp_call_status = data.Params.ContainsKey(SS_Params.CallStatus) ? data.Params[SS_Params.CallStatus] : string.Empty;

                // One module that is not RESEARCH must be CTFT alone, so the full list is turned
                // on; a call with isMore true keeps the current state.
                if (data.Modules.Count == 1 && data.Modules[0].ModuleName != SS_Modules.RESEARCH)
                {
                    if (!isMore && !IsMoreClick)
                    {
                        IsMoreClick = true;
                    }
                }
                else
                {
                    // With several modules, or RESEARCH alone, a fresh search goes back to the
                    // three-entry preview.
                    if (!isMore)
                    {
                        if (IsMoreClick)
                            IsMoreClick = false;
                    }
                }

                GetResultOnLocator(ResearchType.CTFT_RESULT, true, IsMoreClick, Convert.ToString(comp_scrip_name), Convert.ToString(comp_call_status));
            }
            else if (data.Scrips.Count > 0)
            {
                // A scrip search naming other modules with none focused shows nothing here unless
                // the first is MARKETDEPTH; RefreshResult still runs so the view collapses.
                if (data.Modules.Count > 0 && !data.IsFocusedModule)
                {
                    if (data.Modules.First().ModuleName != SS_Modules.MARKETDEPTH)
                    {
                        RefreshResult();
                        return;
                    }
                }
                // The token joins exchange and company code with "_##_", so exchange A and code 42
                // give A_##_42.
                GetResultOnLocator(ResearchType.CTFT_RESULT, false, _IsMoreClick, data.Scrips.First().Exchange + "_##_" + data.Scrips.First().CompanyCode);
            }
            RefreshResult();
        }

        private void RefreshResult()
        {
            // Only ever turns the More text on; UpdateResult collapses it. The two computed
            // properties are announced because nothing else notifies the view.
            if (IsMoreClick) IsMoreTextVisible = Visibility.Visible;
            OnPropertyChanged("IsVisible");
            OnPropertyChanged("IsNoRecordsFound");
        }

        private void GetResultOnLocator(ResearchType type, bool isExact, bool isMore, params object[] Token)
        {
            List<ResearchSmartSearch> result = new List<ResearchSmartSearch>();

            if (SSUtility.OnSearchInResearch != null)
            {
                result = SSUtility.OnSearchInResearch(type, isExact, Token);
                if (result != null)
                {
                    if (result.Count > 0)
                    {
                        foreach (ResearchSmartSearch rss in result)
                        {
                            // With five results and isMore false, three are added and the fourth
                            // shows the More text and ends the loop; exactly three results add all
                            // three without the text.
                            if (Result.Count == 3 && !isMore)
                            {
                                IsMoreTextVisible = Visibility.Visible;
                                break;
                            }
                            Result.Add(new SS_CallWatchModel()
                            {
                                ScripName = rss.CompanyName,
                                CallPrice = rss.CallPrice,
                                Detail = rss.Detail,
                                RecommendedDate = Convert.ToString(rss.RecommendedDate),
                                FeedID = Convert.ToString(rss.FeedID)
                            });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Dropping the input makes IsNoRecordsFound false, so the module collapses.
        /// </summary>
        public void ClearResult()
        {
            Result.Clear();
            IsMoreClick = false;
            InputData = null;
            RefreshResult();
        }

        #endregion public Methods

        #region Private Methods

        private SearchModule GetModule()
        {
            // Returns the first CTFT entry, or null with no input or no modules; an exception is
            // logged and also yields null.
            try
            {
                if (InputData != null)
                {
                    if (InputData.Modules.Count > 0)
                        return InputData.Modules.FirstOrDefault(a => a.ModuleName == SS_Modules.CTFT);
                }
                return null;
            }
            catch (Exception ex)
            {
                SSUtility.Log(string.Concat("At: ", ex.StackTrace, " Msg: ", ex.Message), LogType.Exception);
                return null;
            }
        }

        #endregion Private Methods

        #endregion Methods
    }
}
