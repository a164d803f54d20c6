/*
 * Builds the chart-book suggestions for a smart search and exposes them for WPF binding.
 * UpdateResult clears the shared result collection and checks that the strategy result enables the
 * chart module with a chart-book entry. It then appends predefined booklets followed by saved
 * chart names, capping the list unless the expanded state is on. CustomView and SavedView are two
 * filtered views over that same collection, so both follow each add or clear. CheckLoad runs after
 * every load or clear to raise change notices for the computed IsVisible and IsNoRecordsFound
 * properties.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Windows.Data;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.SmartSearch;

namespace Pelralix.TradeTiger.SmartSearch.Strategies.Charts
{
    class ChartBookModule : INotifyPropertyChanged, IModule
    {
        #region "Variable"
        /// <summary>
        /// Single backing list for both filtered views; every item added here is an
        /// SS_ChartBookModel, which the view filters rely on when they cast.
        /// </summary>
        private ObservableCollection<ISearchResult> result;
        private ICollectionView customView;
        private ICollectionView savedView;
        private ISearchResult selectedItem;
        /// <summary>
        /// True means the list is shown in full; false caps it at three predefined and six total
        /// entries.
        /// </summary>
        private bool isMoreClick;
        private Visibility isMoreTextVisible;
        private SmartSearchInput inputData;
        #endregion
        public ChartBookModule()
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
            get { return SS_Modules.CHARTBOOK; }
        }

        public int Priority
        {
            get { return 23; }
        }

        public ObservableCollection<ISearchResult> Result
        {
            get { return result; }
        }

        /// <summary>
        /// Built on first read and then reused; the CollectionViewSource wraps the same result
        /// collection, so Clear and Add in UpdateResult show up here without rebuilding the view.
        /// </summary>
        public ICollectionView CustomView
        {
            get
            {
                if (customView == null)
                {
                    CollectionViewSource cust = new CollectionViewSource();
                    cust.Source = result;
                    customView = cust.View;
                    // Keeps only predefined booklets; the cast holds because every item in result
                    // is an SS_ChartBookModel.
                    customView.Filter = new Predicate<object>((d) => ((SS_ChartBookModel)d).ChartBookType == SS_ChartBookType.PREDEFINE);
                }
                return customView;
            }
        }

        public ICollectionView SavedView
        {
            get
            {
                if (savedView == null)
                {
                    CollectionViewSource cust = new CollectionViewSource();
                    cust.Source = result;
                    savedView = cust.View;
                    // Same construction as CustomView, but keeps only saved entries.
                    savedView.Filter = new Predicate<object>((d) => ((SS_ChartBookModel)d).ChartBookType == SS_ChartBookType.SAVEDMW);
                }
                return savedView;
            }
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

        /// <summary>
        /// Visible when there are results, or when the chart-book entry is enabled but nothing
        /// loaded, so the empty state can appear; it has no setter, so CheckLoad raises its notice.
        /// </summary>
        public Visibility IsVisible
        {
            get
            {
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
        /// True only when IsEnable passes and nothing was loaded; it re-reads the strategy result
        /// on each read.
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
        /// Keyword lookup is not offered by this module; any call throws NotSupportedException.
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
        /// isMore marks a request that keeps the current expanded state, while a fresh search
        /// (isMore false) may reset it. The result is cleared first, so a call that fails any check
        /// below leaves an empty list.
        /// </summary>
        public void UpdateResult(SmartSearchInput data, bool isMore)
        {
            result.Clear();
            InputData = data;
            IsMoreTextVisible = Visibility.Collapsed;
            if (this.StrategyResult() != null)
            {
                // Loading proceeds only if the strategy lists the CHART module and carries a
                // ChartSuggestionPanel parameter that is a List<SS_ChartEnum> containing
                // CHARTBOOK.
                if ((this.StrategyResult().Modules.Length > 0) && (this.StrategyResult().Modules.Any(d => d.ModuleName == SS_Modules.CHART)))
                {
                    if (this.StrategyResult().Params.ContainsKey(SS_Params.ChartSuggestionPanel))
                    {
                        List<SS_ChartEnum> chartModules = (this.StrategyResult().Params[SS_Params.ChartSuggestionPanel] as List<SS_ChartEnum>);
                        if (chartModules != null)
                        {
                            if (chartModules.Any(d => d == SS_ChartEnum.CHARTBOOK))
                            {
                                // When chart books are the only suggestion type, a fresh search
                                // opens the full list; with other types present it falls back to
                                // the capped list.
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
                                ObservableCollection<ChartBooklet> tempPredefine = CS_Modules.Instance.GetPredefinedCharts();
                                if (tempPredefine != null)
                                {
                                    if (tempPredefine.Count > 0)
                                    {
                                        for (int i = 0; i < tempPredefine.Count; i++)
                                        {

                                            // The cap is checked before each add, so with exactly
                                            // three predefined booklets the loop ends on its own
                                            // and the more text stays hidden. A fourth booklet
                                            // triggers it: five predefined booklets with
                                            // IsMoreClick false yield three items and a visible
                                            // more text.
                                            if (result.Count == 3)
                                            {
                                                if (!IsMoreClick)
                                                {
                                                    IsMoreTextVisible = Visibility.Visible;
                                                    break;
                                                }
                                            }

                                            result.Add(new SS_ChartBookModel()
                                            {
                                                MenuName = tempPredefine[i].MenuName,
                                                ChartBookId = tempPredefine[i].ChartBookId,
                                                ChartBookType = SS_ChartBookType.PREDEFINE
                                            });
                                        }
                                    }
                                }
                                // Saved names become ChartBookId values with no MenuName set.
                                List<string> tempSaved = CS_Modules.Instance.GetSavedCharts();
                                if (tempSaved != null)
                                {
                                    if (tempSaved.Count > 0)
                                    {
                                        for (int i = 0; i < tempSaved.Count; i++)
                                        {
                                            // The cap counts the whole list, so saved entries fill
                                            // the slots left up to six. With three predefined
                                            // booklets and four saved names, three saved names are
                                            // added; with one predefined booklet, up to five saved
                                            // names fit.
                                            if (result.Count == 6)
                                            {
                                                if (!IsMoreClick)
                                                {
                                                    IsMoreTextVisible = Visibility.Visible;
                                                    break;
                                                }
                                            }

                                            result.Add(new SS_ChartBookModel()
                                            {
                                                ChartBookId = tempSaved[i],
                                                ChartBookType = SS_ChartBookType.SAVEDMW
                                            });
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Runs on every path, including when a check failed, so the bound visibility
            // properties always refresh.
            CheckLoad();
        }

        /// <summary>
        /// Returns to the collapsed state, drops the input, then refreshes visibility as
        /// UpdateResult does.
        /// </summary>
        public void ClearResult()
        {
            result.Clear();
            IsMoreClick = false;
            InputData = null;
            CheckLoad();
        }

        /// <summary>
        /// IsMoreClick forces the more text visible after any load, even when the list was not
        /// capped; IsVisible and IsNoRecordsFound are computed, so their notices are raised here.
        /// </summary>
        void CheckLoad()
        {
            if (IsMoreClick)
                IsMoreTextVisible = Visibility.Visible;
            OnPropertyChanged("IsVisible");
            OnPropertyChanged("IsNoRecordsFound");
        }
        #endregion

        /// <summary>
        /// Applies the same checks as UpdateResult to decide whether chart books are enabled; any
        /// exception while reading the strategy result is logged and counts as disabled.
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
                            if (chartModules.Any(d => d == SS_ChartEnum.CHARTBOOK))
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
