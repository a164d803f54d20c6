/*
 * Builds the chart-type suggestions for a smart search and exposes them for WPF binding.
 * UpdateResult clears the result collection and checks that the strategy result enables the chart
 * module with a chart-type entry. It then copies items from SSUtility.GetSearchData, capping at
 * three unless the expanded state is on. CheckLoad follows every load or clear to raise notices
 * for the computed IsVisible and IsNoRecordsFound properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.ComponentModel;
using System.Collections.ObjectModel;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.SmartSearch;

namespace Pelralix.TradeTiger.SmartSearch.Strategies.Charts
{
    class ChartTypeModule : INotifyPropertyChanged, IModule
    {
        #region "Variable"
        private ObservableCollection<ISearchResult> result;
        private ISearchResult selectedItem;
        /// <summary>
        /// True shows every item from the search data; false caps the list at three.
        /// </summary>
        private bool isMoreClick;
        private Visibility isMoreTextVisible;
        private SmartSearchInput inputData;
        #endregion

        public ChartTypeModule()
        {
            result = new ObservableCollection<ISearchResult>();
        }

        #region "INotifyPropertyChanged Implementation"
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(String info)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(info));
            }
        }
        #endregion

        public string Header
        {
            get { return CHARTBOOKS.CHARTBOOKS; }
        }

        public SS_Modules ModuleName
        {
            get { return SS_Modules.CHARTTYPE; }
        }

        public int Priority
        {
            get { return 22; }
        }

        public ObservableCollection<ISearchResult> Result
        {
            get { return result; }
        }

        public ISearchResult SelectedItem
        {
            get { return selectedItem; }
            set
            {
                selectedItem = value;
                OnPropertyChanged("SelectedItem");
            }
        }

        public Visibility IsVisible
        {
            get
            {
                // Visible with results, or when chart types are enabled but none came back, so the
                // empty state can show.
                if (Result.Count != 0 || IsNoRecordsFound)
                    return Visibility.Visible;
                else
                    return Visibility.Collapsed;
            }
        }

        public bool IsMoreClick
        {
            get { return isMoreClick; }
            set
            {
                isMoreClick = value;
                OnPropertyChanged("IsMoreClick");
            }
        }

        public Visibility IsMoreTextVisible
        {
            get { return isMoreTextVisible; }
            set
            {
                isMoreTextVisible = value;
                OnPropertyChanged("IsMoreTextVisible");
            }
        }

        public SmartSearchInput InputData
        {
            get { return inputData; }
            set { inputData = value; OnPropertyChanged("InputData"); }
        }

        /// <summary>
        /// True only when IsEnable passes and the list is empty; the strategy result is read again
        /// on each access.
        /// </summary>
        public bool IsNoRecordsFound
        {
            get
            {
                if (IsEnable() && Result.Count == 0)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Not supported by this module; any call throws NotSupportedException.
        /// </summary>
        public List<KeywordDetail> GetKeywords(string aliasName)
        {
            throw new NotSupportedException();
        }

        public void LoadKeywords()
        {
            throw new NotSupportedException();
        }

        #region "DATA LOADING"
        /// <summary>
        /// A fresh search (isMore false) may reset the expanded state, while isMore true keeps it.
        /// Clearing first means a failed check leaves an empty list.
        /// </summary>
        public void UpdateResult(SmartSearchInput data, bool isMore)
        {
            result.Clear();
            InputData = data;
            IsMoreTextVisible = Visibility.Collapsed;
            if (this.StrategyResult() != null)
            {
                // Items load only when the strategy names the CHART module and its
                // ChartSuggestionPanel list holds CHARTTYPE.
                if ((this.StrategyResult().Modules.Length > 0) && (this.StrategyResult().Modules.Any(d => d.ModuleName == SS_Modules.CHART)))
                {
                    if (this.StrategyResult().Params.ContainsKey(SS_Params.ChartSuggestionPanel))
                    {
                        List<SS_ChartEnum> chartModules = (this.StrategyResult().Params[SS_Params.ChartSuggestionPanel] as List<SS_ChartEnum>);
                        if (chartModules != null)
                        {
                            if (chartModules.Any(d => d == SS_ChartEnum.CHARTTYPE))
                            {
                                // If chart types are the only suggestion type, a fresh search
                                // shows the full list; otherwise the list starts capped.
                                if (chartModules.Count == 1)
                                {
                                    if (!isMore)
                                    {
                                        if (!IsMoreClick)
                                            IsMoreClick = true;
                                    }
                                }
                                else
                                {
                                    if (!isMore)
                                    {
                                        if (IsMoreClick)
                                            IsMoreClick = false;
                                    }
                                }
                                // GetSearchData is checked for null before it is invoked, then
                                // called with this module's Header and the strategy parameters;
                                // its items are added unchanged.
                                if (SSUtility.GetSearchData != null)
                                {
                                    foreach (var item in SSUtility.GetSearchData(this.Header, this.StrategyResult().Params))
                                    {
                                        // Checked before each add: four items with IsMoreClick
                                        // false give three results and a visible more text, while
                                        // exactly three items leave it hidden.
                                        if (result.Count == 3)
                                        {
                                            if (!IsMoreClick)
                                            {
                                                IsMoreTextVisible = Visibility.Visible;
                                                break;
                                            }
                                        }

                                        result.Add(item);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Runs on every path so bound visibility properties refresh even when nothing loaded.
            CheckLoad();
        }

        /// <summary>
        /// Returns to the collapsed state, drops the input and refreshes visibility.
        /// </summary>
        public void ClearResult()
        {
            result.Clear();
            IsMoreClick = false;
            InputData = null;
            CheckLoad();
        }

        /// <summary>
        /// IsMoreClick forces the more text visible after each load; the two computed properties
        /// have no setters, so their notices are raised here.
        /// </summary>
        private void CheckLoad()
        {
            if (IsMoreClick)
                IsMoreTextVisible = Visibility.Visible;
            OnPropertyChanged("IsVisible");
            OnPropertyChanged("IsNoRecordsFound");
        }
        #endregion

        /// <summary>
        /// Same checks as UpdateResult but for CHARTTYPE; exceptions are logged and count as
        /// disabled.
        /// </summary>
        private bool IsEnable()
        {
            try
            {
                if (this.StrategyResult() != null)
                {
                    if ((this.StrategyResult().Modules.Length > 0) && (this.StrategyResult().Modules.Any(d => d.ModuleName == SS_Modules.CHART)))
                    {
                        if (this.StrategyResult().Params.ContainsKey(SS_Params.ChartSuggestionPanel))
                        {
                            List<SS_ChartEnum> chartModules = (this.StrategyResult().Params[SS_Params.ChartSuggestionPanel] as List<SS_ChartEnum>);
                            if (chartModules.Any(d => d == SS_ChartEnum.CHARTTYPE))
                                return true;
                        }
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                CommonFunctions.WriteLog("SmartSearch_ChartErrorMessage" + ex.Message + " --> " + ex.StackTrace, LogType.Exception);
                return false;
            }
        }

    }
}
