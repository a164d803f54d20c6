/*
 * Three smart-search result panels that each fill an observable Result list for binding and raise
 * property-change notifications the view reacts to. ScripsModule sends a world-indices request
 * through an SSUtility delegate and takes its rows through UpdateWorldIndiceResult.
 * IntradayCallModule and StockIdeaModule call SSUtility.OnSearchInResearch and map each returned
 * item into a row model. Every UpdateResult first clears the list and stores the input; rows are
 * then capped at three unless the "more" mode is on. ClearResult resets a panel between searches.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Pelralix.TradeTiger.Global;
using System.Text;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.SmartSearch
{
    /// <summary>
    /// Panel for world-index rows, shown only while Result holds at least one row; IsNoRecordsFound
    /// is fixed at false, so an empty search simply hides it.
    /// </summary>
    internal class ScripsModule : IModule, INotifyPropertyChanged
    {
        /// <summary>
        /// Created once and only ever cleared and refilled, so bindings to Result keep pointing at
        /// the same collection.
        /// </summary>
        private ObservableCollection<ISearchResult> _result = new ObservableCollection<ISearchResult>();
        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        public string Header { get { return "Scrips"; } }
        public SS_Modules ModuleName { get { return SS_Modules.WORLDINDICES; } }
        public int Priority { get { return 31; } }
        public ObservableCollection<ISearchResult> Result { get { return _result; } }
        private ISearchResult _selectedItem;
        public ISearchResult SelectedItem { get { return _selectedItem; } set { _selectedItem = value; OnPropertyChanged("SelectedItem"); } }
        public Visibility IsVisible
        {
            get
            {
                if (Result.Count > 0)
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }
        /// <summary>
        /// When false, row loading stops at three and the "more" text is shown instead; when true,
        /// every row is added.
        /// </summary>
        bool _isMoreClick = false;
        public bool IsMoreClick { get { return _isMoreClick; } set { _isMoreClick = value; OnPropertyChanged("IsMoreClick"); } }
        private Visibility _isMoreTextVisible;
        public Visibility IsMoreTextVisible { get { return _isMoreTextVisible; } set { _isMoreTextVisible = value; OnPropertyChanged("IsMoreTextVisible"); } }

        private SmartSearchInput _inputData = null;
        public SmartSearchInput InputData { get { return _inputData; } set { _inputData = value; OnPropertyChanged("InputData"); } }
        public bool IsNoRecordsFound
        {
            get
            {
                return false;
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
        /// isMore is not read here. The list is emptied and the "more" text collapsed before
        /// anything is requested, so rows from a previous search never mix with new ones.
        /// </summary>
        public void UpdateResult(SmartSearchInput data, bool isMore)
        {
            _result.Clear();
            InputData = data;
            IsMoreTextVisible = Visibility.Collapsed;
            // The request is sent only when the input names INDICES or WORLDINDICES, but
            // ResultUpdate still runs, so an emptied panel is hidden either way.
            if (IsModuleSelected())
            {
                LoadWorldIndices();
            }
            ResultUpdate();

        }

        /// <summary>
        /// Unlike the two research panels, this collapses the "more" text when IsMoreClick is set.
        /// It then notifies IsVisible so the view re-reads the visibility computed from
        /// Result.Count.
        /// </summary>
        private void ResultUpdate()
        {
            if (IsMoreClick)
            {
                IsMoreTextVisible = Visibility.Collapsed;
            }
            OnPropertyChanged(Enums.IsVisible.ToString());
        }

        /// <summary>
        /// Builds a request string from the session ID and fixed values and passes it to the
        /// OnWorldIndicesReq handler; no rows are added to Result here.
        /// </summary>
        private void LoadWorldIndices()
        {
            try
            {
                // With no handler attached, nothing is sent and the panel stays empty.
                if (SSUtility.OnWorldIndicesReq != null)
                {
                    StringBuilder strB = new StringBuilder();
                    strB.Append("").Append("");
                    strB.Append(Constants.SessionID).Append("");
                    strB.Append(5346.ToString()).Append("");
                    strB.Append("").Append("");
                    strB.Append("").Append(5346.ToString());
                    strB.Append("").Append("");

                    SSUtility.OnWorldIndicesReq(strB.ToString());
                }
            }
            catch (ArgumentOutOfRangeException ex)
            {
                GeneralEvents.Reference.OnRaiseHelpersEvents(this, ex.ToString());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnRaiseHelpersEvents(this, ex.ToString());
            }
        }

        /// <summary>
        /// Adds one incoming index row. Once three rows exist and IsMoreClick is off, the row is
        /// dropped and only the "more" text is shown; the return skips ResultUpdate for that call.
        /// </summary>
        public void UpdateWorldIndiceResult(WorldIndice indice)
        {
            if (Result.Count == 3)
            {
                if (!IsMoreClick)
                {
                    IsMoreTextVisible = Visibility.Visible;
                    return;
                }
            }
            Result.Add(new SS_WorldIndices() { Name = indice.Name, LTP = indice.LTP, Variation = indice.Variation, VarPer = indice.VarPer });
            ResultUpdate();
        }
        /// <summary>
        /// Replaces the list with a batch. With five indices and IsMoreClick off, three rows are
        /// added; on the fourth pass Count is 3, so the "more" text is shown and the method returns
        /// without calling ResultUpdate. The rows still reach the view through the collection's own
        /// change events.
        /// </summary>
        public void UpdateWorldIndiceResult(ObservableCollection<WorldIndice> indices)
        {
            _result.Clear();
            for (int i = 0; i < indices.Count; i++)
            {
                if (Result.Count == 3)
                {
                    if (!IsMoreClick)
                    {
                        IsMoreTextVisible = Visibility.Visible;
                        return;
                    }
                }
                Result.Add(new SS_WorldIndices() { Name = indices[i].Name, LTP = indices[i].LTP, Variation = indices[i].Variation, VarPer = indices[i].VarPer });
            }
            ResultUpdate();
        }
        /// <summary>
        /// InputData is kept here, unlike in the research panels; only the rows and the more mode
        /// are reset.
        /// </summary>
        public void ClearResult()
        {
            _result.Clear();
            IsMoreClick = false;
            OnPropertyChanged(Enums.IsVisible.ToString());
        }

        /// <summary>
        /// Answers false when there is no input, when no modules are listed, or when reading the
        /// input throws; the exception is logged rather than rethrown.
        /// </summary>
        private bool IsModuleSelected()
        {
            try
            {
                if (InputData != null)
                {
                    if (InputData.Modules.Count > 0)
                    {
                        return InputData.Modules.Any(a => a == SS_Modules.INDICES || a == SS_Modules.WORLDINDICES);
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                SSUtility.Log("Error occured : " + ex.Message + Environment.NewLine + Environment.NewLine + ex.StackTrace, LogType.Exception);
                return false;
            }
        }
    }

    /// <summary>
    /// Panel for intraday research calls. It can stay visible while empty, to show a "no records"
    /// state when the call module was asked for explicitly.
    /// </summary>
    internal class IntradayCallModule : IModule, INotifyPropertyChanged
    {
        private ObservableCollection<ISearchResult> _result = new ObservableCollection<ISearchResult>();
        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        public ObservableCollection<ISearchResult> Result { get { return _result; } }
        private ISearchResult _selectedItem;
        public ISearchResult SelectedItem { 
            get { return _selectedItem; } 
            set { 
                _selectedItem = value; OnPropertyChanged("SelectedItem"); } }
        /// <summary>
        /// Visible either with rows or when IsNoRecordsFound holds, so an explicit request that
        /// returns nothing still shows the panel.
        /// </summary>
        public Visibility IsVisible
        {
            get
            {
                if (Result.Count > 0 || IsNoRecordsFound)
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }
        bool _isMoreClick = false;
        public bool IsMoreClick { get { return _isMoreClick; } set { _isMoreClick = value; OnPropertyChanged("IsMoreClick"); } }
        private Visibility _isMoreTextVisible;
        public Visibility IsMoreTextVisible { get { return _isMoreTextVisible; } set { _isMoreTextVisible = value; OnPropertyChanged("IsMoreTextVisible"); } }
        public string Header { get { return "Call"; } }
        public SS_Modules ModuleName { get { return SS_Modules.INTRADAYCALL; } }
        public int Priority { get { return 10; } }

        private SmartSearchInput _inputData = null;
        public SmartSearchInput InputData { get { return _inputData; } set { _inputData = value; OnPropertyChanged("InputData"); } }

        /// <summary>
        /// True only when GetSearchModule returns non-null and Result is empty. After ClearResult,
        /// InputData is null, so this is false and the panel collapses.
        /// </summary>
        public bool IsNoRecordsFound
        {
            get
            {
                if (GetSearchModule() != null && Result.Count <= 0)
                {
                    return true;
                }
                return false;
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
        /// Two paths lead to a search. With RESEARCH or INTRADAYCALL requested, it searches as a
        /// call by the ScripName and CallStatus parameters, using empty strings when they are
        /// absent. Otherwise, with scrips present, it searches by the first scrip's name.
        /// </summary>
        public void UpdateResult(SmartSearchInput data, bool isMore)
        {
            _result.Clear();
            InputData = data;
            IsMoreTextVisible = Visibility.Collapsed;
            if (data.Modules.Any(a => a == SS_Modules.RESEARCH || a == SS_Modules.INTRADAYCALL))
            {
                string scripName = data.Params.ContainsKey(SS_Params.ScripName) ? data.Params[SS_Params.ScripName] : string.Empty;
                string callStatus = data.Params.ContainsKey(SS_Params.CallStatus) ? data.Params[SS_Params.CallStatus] : string.Empty;

                // When INTRADAYCALL is the only requested module, more mode is switched on unless
                // isMore or IsMoreClick is already true, which lifts the three-row cap. For mixed
                // requests, a fresh (non-more) search turns more mode off.
                if (data.Modules.Count == 1 && data.Modules[0] != SS_Modules.RESEARCH)
                {
                    if (!(isMore || IsMoreClick))
                    {
                        IsMoreClick = true;
                    }
                }
                else
                {
                    if (isMore == false && IsMoreClick)
                    {
                        IsMoreClick = false;
                    }
                }
                SearchInResearch(Constants.ResearchType.Intraday, true, IsMoreClick, scripName, callStatus);
            }
            else if (data.Scrips.Count > 0)
            {
                // For a scrip search where modules are listed but none is focused, the search runs
                // only when the first module is MARKETDEPTH. Otherwise it just notifies and
                // returns with the list left empty.
                if (data.Modules.Count > 0 && !data.IsFocusedModule)
                {
                    if (data.Modules.First() != SS_Modules.MARKETDEPTH)
                    {
                        ResultUpdate();
                        return;
                    }
                }
                SearchInResearch(Constants.ResearchType.Intraday, false, _isMoreClick, data.Scrips.First().Scripname);
            }
            ResultUpdate();
        }

        /// <summary>
        /// Sets the "more" text visible while more mode is on, then raises the LoadData and
        /// IsVisible notifications.
        /// </summary>
        private void ResultUpdate()
        {
            if (IsMoreClick)
            {
                IsMoreTextVisible = Visibility.Visible;
            }
            OnPropertyChanged(Enums.LoadData.ToString());
            OnPropertyChanged(Enums.IsVisible.ToString());
        }

        /// <summary>
        /// parameter is passed unchanged to the research delegate, so its order must match what
        /// that handler expects: scrip name first, then call status when given. A null handler, a
        /// null result or an empty result all leave Result empty.
        /// </summary>
        private void SearchInResearch(Constants.ResearchType model, bool isCall, bool isMore, params object[] parameter)
        {
            List<ResearchSmartSearch> researchSmartSearchResults = new List<ResearchSmartSearch>();

            if (SSUtility.OnSearchInResearch != null)
            {
                researchSmartSearchResults = SSUtility.OnSearchInResearch(model, isCall, parameter);
                if (researchSmartSearchResults != null)
                {
                    if (researchSmartSearchResults.Count > 0)
                    {
                        foreach (ResearchSmartSearch item in researchSmartSearchResults)
                        {
                            // With isMore false, a fourth item stops the loop: three rows stay,
                            // the "more" text is shown, and the remaining items are skipped.
                            if (Result.Count == 3)
                            {
                                if (!isMore)
                                {
                                    IsMoreTextVisible = Visibility.Visible;
                                    return;
                                }
                            }
                            // Entry and target ranges are converted to decimal for the call row.
                            Result.Add(new SS_CallWatchModel()
                            {
                                ScripCode = item.ScripCode,
                                ScripName = item.ScripName.CastToString(),
                                CallType = item.CallType,
                                EntryPrice = Convert.ToDecimal(item.EntranceRange),
                                TargetPrice = Convert.ToDecimal(item.TargetRange)
                            });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clearing InputData as well makes GetSearchModule return null, so IsNoRecordsFound turns
        /// false. ResultUpdate then notifies, and the empty panel collapses.
        /// </summary>
        public void ClearResult()
        {
            _result.Clear();
            InputData = null;
            IsMoreClick = false;
            ResultUpdate();
        }

        /// <summary>
        /// Looks for INTRADAYCALL in the requested modules; missing input or no modules give null,
        /// and any exception is logged and also gives null.
        /// </summary>
        private SearchModule GetSearchModule()
        {
            try
            {
                if (InputData != null)
                {
                    if (InputData.Modules.Count > 0)
                    {
                        return InputData.Modules.FirstOrDefault(a => a == SS_Modules.INTRADAYCALL);
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                SSUtility.Log("Error occured : " + ex.Message + Environment.NewLine + Environment.NewLine + ex.StackTrace, LogType.Exception);
                return null;
            }
        }
    }

    /// <summary>
    /// Panel for stock-idea research results. It follows the same clear, search, cap and notify
    /// flow as the intraday call panel, but builds string-priced rows with a link.
    /// </summary>
    internal class StockIdeaModule : IModule, INotifyPropertyChanged
    {
        private ObservableCollection<ISearchResult> _result = new ObservableCollection<ISearchResult>();
        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        public ObservableCollection<ISearchResult> Result { get { return _result; } }
        private ISearchResult _selectedItem;
        public ISearchResult SelectedItem { 
            get { return _selectedItem; } 
            set { 
                _selectedItem = value; OnPropertyChanged("SelectedItem"); } }
        public Visibility IsVisible
        {
            get
            {
                if (Result.Count > 0 || IsNoRecordsFound)
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }
        bool _isMoreClick = false;
        public bool IsMoreClick { get { return _isMoreClick; } set { _isMoreClick = value; OnPropertyChanged("IsMoreClick"); } }
        private Visibility _isMoreTextVisible;
        public Visibility IsMoreTextVisible { get { return _isMoreTextVisible; } set { _isMoreTextVisible = value; OnPropertyChanged("IsMoreTextVisible"); } }
        public string Header { get { return "Call"; } }
        public SS_Modules ModuleName { get { return SS_Modules.STOCKIDEAALL; } }
        public int Priority { get { return 6; } }

        private SmartSearchInput _inputData = null;
        public SmartSearchInput InputData { get { return _inputData; } set { _inputData = value; OnPropertyChanged("InputData"); } }

        public bool IsNoRecordsFound
        {
            get
            {
                if (GetSearchModule() != null && Result.Count <= 0)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// IsMoreClick is never changed in this method; it follows only its setter and ClearResult,
        /// so the three-row cap depends on the view's more state.
        /// </summary>
        public void UpdateResult(SmartSearchInput data, bool isMore)
        {
            _result.Clear();
            InputData = data;
            IsMoreTextVisible = Visibility.Collapsed;
            if (data.Modules.Any(a => a == SS_Modules.RESEARCH || a == SS_Modules.STOCKIDEA || a == SS_Modules.STOCKIDEAALL))
            {
                string scripName = data.Params.ContainsKey(SS_Params.ScripName) ? data.Params[SS_Params.ScripName] : string.Empty;
                string stockIdeaCall = data.Params.ContainsKey(SS_Params.ResearchCall) ? data.Params[SS_Params.ResearchCall] : string.Empty;
                string stockIdeaType = data.Params.ContainsKey(SS_Params.StockIdeaType) ? data.Params[SS_Params.StockIdeaType] : string.Empty;
                // Searches as a call by ScripName and ResearchCall, using empty strings when they
                // are absent; the StockIdeaType value read above is not passed on.
                SearchInResearch(Constants.ResearchType.StockIdea, true, IsMoreClick, scripName, stockIdeaCall);
            }
            else if (data.Scrips.Count > 0)
            {
                if (data.Modules.Count > 0 && !data.IsFocusedModule)
                {
                    if (data.Modules.First() != SS_Modules.MARKETDEPTH)
                    {
                        ResultUpdate();
                        return;
                    }
                }
                // Same gating as the call panel: a scrip search runs unless unfocused modules are
                // listed and the first is not MARKETDEPTH.
                SearchInResearch(Constants.ResearchType.StockIdea, false, _isMoreClick, data.Scrips.First().Scripname);
            }
            ResultUpdate();
        }

        private void ResultUpdate()
        {
            if (IsMoreClick)
            {
                IsMoreTextVisible = Visibility.Visible;
            }
            OnPropertyChanged(Enums.LoadData.ToString());
            OnPropertyChanged(Enums.IsVisible.ToString());
        }

        /// <summary>
        /// Mirrors the intraday search: it returns early at three rows unless isMore is set, and
        /// does nothing for a null handler or an empty result.
        /// </summary>
        private void SearchInResearch(Constants.ResearchType model, bool isCall, bool isMore, params object[] parameter)
        {
            List<ResearchSmartSearch> researchSmartSearchResults = new List<ResearchSmartSearch>();

            if (SSUtility.OnSearchInResearch != null)
            {
                researchSmartSearchResults = SSUtility.OnSearchInResearch(model, isCall, parameter);
                if (researchSmartSearchResults != null)
                {
                    if (researchSmartSearchResults.Count > 0)
                    {
                        foreach (ResearchSmartSearch item in researchSmartSearchResults)
                        {
                            if (Result.Count == 3)
                            {
                                if (!isMore)
                                {
                                    IsMoreTextVisible = Visibility.Visible;
                                    return;
                                }
                            }
                            // Prices are rounded to two places and stored as text. Math.Round uses
                            // round-half-to-even by default, so 2.345 becomes "2.34" and 2.355
                            // becomes "2.36".
                            Result.Add(new SS_StockIdeaModel()
                            {
                                ScripCode = item.ScripCode,
                                ScripName = item.ScripName.CastToString(),
                                EntryPrice = Math.Round(Convert.ToDecimal(item.EntranceRange), 2).ToString(),
                                TargetPrice = Math.Round(Convert.ToDecimal(item.TargetRange), 2).ToString(),
                                Url=item.WebsiteLink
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
        /// Resets the rows, the more mode and the input; with InputData null, IsNoRecordsFound is
        /// false and the panel hides after ResultUpdate.
        /// </summary>
        public void ClearResult()
        {
            _result.Clear();
            IsMoreClick = false;
            InputData = null;
            ResultUpdate();
        }

        /// <summary>
        /// Looks for STOCKIDEAALL only, so a search that named STOCKIDEA or RESEARCH alone does not
        /// count toward the "no records" state.
        /// </summary>
        private SearchModule GetSearchModule()
        {
            try
            {
                if (InputData != null)
                {
                    if (InputData.Modules.Count > 0)
                    {
                        return InputData.Modules.FirstOrDefault(a => a == SS_Modules.STOCKIDEAALL);
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                SSUtility.Log("Error occured : " + ex.Message + Environment.NewLine + Environment.NewLine + ex.StackTrace, LogType.Exception);
                return null;
            }
        }
    }
}
