/*
 * Smart search result module that fills an observable list of call-watch entries by asking a
 * research callback for matches, and exposes list, visibility and "more" state to a bound view.
 * UpdateResult clears the list, stores the input, then chooses between a keyword search (when a
 * RESEARCH or MID module is present) and a lookup by scrip token, and finally raises change
 * notifications through UpdateVisibility. Unless "more" mode is on, the list holds at most three
 * entries and a "more" text appears when further matches were cut off.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Pelralix.TradeTiger.SmartSearch;
using constants = Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;


#endregion

namespace Pelralix.TradeTiger.SmartSearch.MID
{
    internal class SS_Mid : INotifyPropertyChanged, Pelralix.TradeTiger.SmartSearch.IModule
    {
        private ObservableCollection<ISearchResult> _Result;
        private ISearchResult _SelectedItem;
        /// <summary>
        /// Kept across UpdateResult calls; when true, every match is listed instead of the first
        /// three.
        /// </summary>
        private bool _IsMoreClick;
        private Visibility _IsMoreTextVisible;
        private SmartSearchInput _InputData;

        public SS_Mid()
        {
            _Result = new ObservableCollection<ISearchResult>();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        public ObservableCollection<ISearchResult> Result
        {
            get
            {
                return _Result;
            }
        }

        public SmartSearchInput InputData
        {
            get
            {
                return _InputData;
            }
            set
            {
                _InputData = value;
                NotifyPropertyChanged("InputData");
            }
        }

        public ISearchResult SelectedItem
        {
            get
            {
                return _SelectedItem;
            }
            set
            {
                _SelectedItem = value;
                NotifyPropertyChanged("SelectedItem");
            }
        }

        /// <summary>
        /// Computed on each read, so the view learns of changes only when UpdateVisibility raises
        /// "IsVisible".
        /// </summary>
        public Visibility IsVisible
        {
            get
            {
                return ((Result.Count != 0) || (IsNoRecordsFound)) ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public bool IsMoreClick
        {
            get
            {
                return _IsMoreClick;
            }
            set
            {
                _IsMoreClick = value;
                NotifyPropertyChanged("IsMoreClick");
            }
        }

        public Visibility IsMoreTextVisible
        {
            get
            {
                return _IsMoreTextVisible;
            }
            set
            {
                _IsMoreTextVisible = value;
                NotifyPropertyChanged("IsMoreTextVisible");
            }
        }

        public string Header
        {
            get
            {
                return constants.MarketMover;
            }
        }

        public Pelralix.TradeTiger.SmartSearch.SS_Modules ModuleName
        {
            get
            {
                return Pelralix.TradeTiger.SmartSearch.SS_Modules.MID;
            }
        }

        public int Priority
        {
            get
            {
                return 10;
            }
        }

        /// <summary>
        /// True only when the stored input names the MID module and the list is empty; change
        /// notification comes from UpdateVisibility.
        /// </summary>
        public bool IsNoRecordsFound
        {
            get
            {
                if ((FetchSearchModule() != null) && (Result.Count == 0))
                {
                    return true;
                }
                return false;
            }
        }               

        /// <summary>
        /// Keyword lookup is not supported here; both keyword members throw when called.
        /// </summary>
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
            Result.Clear();
            InputData = data;
            // Hidden at the start of each update; only UpdateDataInResearch or UpdateVisibility
            // can show it again.
            IsMoreTextVisible = Visibility.Collapsed;

            #region Updating cached result

            // The module-based keyword search takes precedence; scrips are consulted only when
            // neither RESEARCH nor MID is requested.
            if (data.Modules.Any(mdl => (mdl.ModuleName == SS_Modules.RESEARCH || mdl.ModuleName == SS_Modules.MID)))
            {
                // Missing parameters become empty strings before being passed on as dynamic
                // arguments.
                var scripName = data.Params.ContainsKey(SS_Params.ScripName) ? data.Params[SS_Params.ScripName] : string.Empty;
                var settlement = data.Params.ContainsKey(SS_Params.CallStatus) ? data.Params[SS_Params.CallStatus] : string.Empty;
                // With MID as the only module and a fresh (non-more) request, more mode is
                // switched on; with RESEARCH alone, or several modules, a fresh request switches
                // it off. Example: modules [MID], isMore false, IsMoreClick false gives
                // IsMoreClick true, so the search below runs without the three-entry cap.
                if (data.Modules.Count == 1)
                {
                    if (data.Modules[0].ModuleName != SS_Modules.RESEARCH)
                    {
                        if ((!isMore) && (!IsMoreClick))
                        {
                            IsMoreClick = true;
                        }
                    }
                    else if (!isMore && IsMoreClick)
                    {
                        IsMoreClick = false;
                    }
                }
                else if (!isMore && IsMoreClick)
                {
                    IsMoreClick = false;
                }
                UpdateDataInResearch(constants.ResearchType.CALLWATCH, true, IsMoreClick, scripName.ToDynamic(), settlement.ToDynamic());
            }

            #endregion

            #region Updating type ahead

            else if (data.Scrips.Count > 0)
            {
                // When other, non-focused modules are requested and the first is not MARKETDEPTH,
                // nothing is fetched; the list stays empty but visibility is still raised before
                // returning.
                if (data.Modules.Count > 0 && !data.IsFocusedModule)
                {
                    if (data.Modules.First().ModuleName != SS_Modules.MARKETDEPTH)
                    {
                        UpdateVisibility();
                        return;
                    }
                }
                // Looks up by the first scrip's token, using the stored more mode rather than
                // isMore.
                UpdateDataInResearch(constants.ResearchType.CALLWATCH, false, _IsMoreClick, data.Scrips.First().Token);
            }

            #endregion

            UpdateVisibility();
        }

        /// <summary>
        /// Only ever shows the "more" text; hiding it is done at the start of UpdateResult.
        /// </summary>
        private void UpdateVisibility()
        {
            if (IsMoreClick)
            {
                IsMoreTextVisible = Visibility.Visible;
            }
            // Both properties are computed, so they are raised explicitly after any change to the
            // list or input.
            NotifyPropertyChanged("IsVisible");
            NotifyPropertyChanged("IsNoRecordsFound");
        }

        /// <summary>
        /// Leaves the list unchanged when no callback is registered or it returns null or no
        /// matches; otherwise maps each match to a call-watch entry.
        /// </summary>
        private void UpdateDataInResearch(constants.ResearchType commandType, bool isMid, bool isMore, params dynamic[] commandParameters)
        {
            var result = new List<ResearchSmartSearch>();
            if (SSUtility.OnSearchInResearch != null)
            {
                result = SSUtility.OnSearchInResearch(commandType, isMid, commandParameters);
                if (result != null)
                {
                    if (result.Count > 0)
                    {
                        foreach (var res in result)
                        {
                            // The cap is checked before adding. Example: five matches with isMore
                            // false add three entries, then the fourth sets the "more" text
                            // visible and stops the loop.
                            if (Result.Count == 3 && !isMore)
                            {
                                IsMoreTextVisible = Visibility.Visible;
                                break;
                            }
                            Result.Add(new SS_CallWatchModel
                            {
                                Symbol = res.ScripName,
                                ActionText = res.Action,
                                Exchange = res.Exchange,
                                Entry = res.CallPrice.ToString(),
                                Target = res.Target.ToString()
                            });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// With InputData null afterwards, IsNoRecordsFound is false and IsVisible becomes
        /// collapsed.
        /// </summary>
        public void ClearResult()
        {
            Result.Clear();
            InputData = null;
            IsMoreClick = false;
            UpdateVisibility();
        }

        /// <summary>
        /// Returns the first MID module of the stored input, or null when there is no input or no
        /// modules; any exception is logged and also yields null.
        /// </summary>
        private SearchModule FetchSearchModule()
        {
            try
            {
                if (InputData != null)
                {
                    if ((InputData.Modules.Count > 0))
                    {
                        return InputData.Modules.FirstOrDefault(mdl => mdl.ModuleName == SS_Modules.MID);
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                SSUtility.Log(string.Concat("SmartSearch - Exception in SmartSearch SS_MIDVM.cs, FetchSearchModule() : ", ex.Message, " ", ex.StackTrace), LogType.Exception);
                return null;
            }
        }
    }
}
