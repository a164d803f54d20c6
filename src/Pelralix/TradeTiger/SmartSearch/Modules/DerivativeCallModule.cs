/*
 * Supplies derivative call results to the smart search view as an observable list with computed
 * visibility flags that a bound view reads through change notifications. UpdateResult clears the
 * list, keeps the input and chooses between an exact search on scrip name and call status, used
 * when DERIVATIVECALLS or RESEARCH is named, and a search keyed by the first scrip's exchange and
 * company code. GetResultOnLocator sends the query through SSUtility.OnSearchInResearch and keeps
 * three entries unless the full list is wanted. RefreshResult runs last so the computed properties
 * are re-read.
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
    internal class DerivativeCallModule : System.ComponentModel.INotifyPropertyChanged, IModule
    {
        #region Constructor

        public DerivativeCallModule() { Result = new ObservableCollection<ISearchResult>(); }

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
                // Visible with entries or when the no-records message applies, so a module named
                // in the search stays on screen with an empty list.
                if (Result.Count() != 0 || IsNoRecordsFound)
                    return Visibility.Visible;
                else
                    return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// True asks for every result rather than the first three.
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
            get { return SS_Modules.DERIVATIVECALLS; }
        }

        public int Priority
        {
            get { return 7; }
        }

        private SmartSearchInput _InputData;

        public SmartSearchInput InputData { get { return _InputData; } set { _InputData = value; OnPropertyChanged("InputData"); } }

        public bool IsNoRecordsFound
        {
            get
            {
                // True only when the input names DERIVATIVECALLS and nothing was found; an empty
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
            // The reset comes first, so an input matching neither branch leaves an empty,
            // collapsed module.
            Result.Clear();
            InputData = data;
            IsMoreTextVisible = Visibility.Collapsed;
            // Naming this module or RESEARCH gives an exact search on the parameters; an absent
            // parameter is sent as an empty string.
            if (data.Modules.Any(d => d.ModuleName == SS_Modules.RESEARCH || d.ModuleName == SS_Modules.DERIVATIVECALLS))
            {
                var comp_scrip_name = data.Params.ContainsKey(SS_Params.ScripName) ? data.Params[SS_Params.ScripName] : string.Empty;
                var comp_call_status = data.Params.ContainsKey(SS_Params.CallStatus) ? data.Params[SS_Params.CallStatus] : string.Empty;

                // One module that is not RESEARCH has to be DERIVATIVECALLS alone, so the full
                // list is switched on; with isMore true the current state is kept.
                if (data.Modules.Count == 1 && data.Modules[0].ModuleName != SS_Modules.RESEARCH)
                {
                    if (!isMore && !IsMoreClick)
                    {
                        IsMoreClick = true;
                    }
                }
                else
                {
                    // Several modules, or RESEARCH alone, send a fresh search back to the
                    // three-entry preview.
                    if (!isMore)
                    {
                        if (IsMoreClick)
                            IsMoreClick = false;
                    }
                }

                GetResultOnLocator(ResearchType.DC_RESULT, true, IsMoreClick, Convert.ToString(comp_scrip_name), Convert.ToString(comp_call_status));
            }
            else if (data.Scrips.Count > 0)
            {
                // With other modules named and none focused, a scrip search shows nothing here
                // unless the first is MARKETDEPTH; RefreshResult still runs so the view collapses.
                if (data.Modules.Count > 0 && !data.IsFocusedModule)
                {
                    if (data.Modules.First().ModuleName != SS_Modules.MARKETDEPTH)
                    {
                        RefreshResult();
                        return;
                    }
                }
                // Exchange and company code are joined by "_##_", so exchange B and code 7 give
                // B_##_7.
                GetResultOnLocator(ResearchType.DC_RESULT, false, _IsMoreClick, data.Scrips.First().Exchange + "_##_" + data.Scrips.First().CompanyCode);
            }
            RefreshResult();
        }

        private void RefreshResult()
        {
            // Can only switch the More text on, never off; UpdateResult collapses it. IsVisible
            // and IsNoRecordsFound are computed, so they are announced here.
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
                            // Five results with isMore false add three entries, then the fourth
                            // shows the More text and ends the loop; exactly three results add all
                            // three with no text.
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

        public void ClearResult()
        {
            // With the input dropped, IsNoRecordsFound turns false and the module collapses.
            Result.Clear();
            InputData = null;
            IsMoreClick = false;
            RefreshResult();
        }

        #endregion public Methods

        #region Private Methods

        private SearchModule GetModule()
        {
            // Finds the first DERIVATIVECALLS entry, or null with no input or no modules; an
            // exception is logged and also gives null.
            try
            {
                if (InputData != null)
                {
                    if (InputData.Modules.Count > 0)
                        return InputData.Modules.FirstOrDefault(a => a.ModuleName == SS_Modules.DERIVATIVECALLS);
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
