/*
 * Drives the earnings section of a search panel. UpdateResult takes a search input and, in one of
 * two ways, fills the shared arrParams array and fires SSUtility.OnSendSearchNewsReq. The first is
 * when the input lists an EARNINGS or EVENTS module; the second is when a scrip was picked.
 * SearchResult later reads the reply through SSUtility.OnSearchInNews with that same array, so it
 * depends on UpdateResult having run first. AfterResultModified re-raises the derived IsVisible
 * and IsNoRecordsFound after each change, and ClearResult resets the state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using Pelralix.TradeTiger.Tools;
using System.Linq;
using System.Windows;

namespace Pelralix.TradeTiger.SmartSearch
{
    class EarningsResult : INotifyPropertyChanged, IModule
    {
        /// <summary>
        /// Arguments shared by SendRequest and SearchResult: slot 0 is the scrip name, slot 1 the
        /// earnings interval and slot 2 the earning status text, with an empty string where the
        /// input lacks that key.
        /// </summary>
        private object[] arrParams;
        public string Header 
        {
            get { return SS_Headers.Search; }
        }

        /// <summary>
        /// Cleared at the start of each UpdateResult and set only on the module-requested path;
        /// SearchResult hands it to OnSearchInNews.
        /// </summary>
        private bool canShowMoreClick = false;
        public SS_Modules ModuleName { get { return SS_Modules.EARNINGS; } }
        public int Priority { get { return 14; } }
        
        public EarningsResult()
        {
            _result = new ObservableCollection<ISearchResult>();
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        private ObservableCollection<ISearchResult> _result;
        public ObservableCollection<ISearchResult> Result
        {
            get { return _result; }
        }

        private ISearchResult _SelectedItem = null;
        public ISearchResult SelectedItem
        {
            get { return _SelectedItem; }
            set
            {
                _SelectedItem = value;
                RaisePropertyChanged("SelectedItem");
            }
        }

        /// <summary>
        /// Collapsed only when there are no rows and no "no records" state, so a requested module
        /// with an empty list stays visible to show that state.
        /// </summary>
        public Visibility IsVisible
        {
            get
            {
                if (_result.Count == 0 && !IsNoRecordsFound)
                    return Visibility.Collapsed;

                return Visibility.Visible;
            }          
        }

        private bool _IsMoreClick;
        public bool IsMoreClick
        {
            get { return _IsMoreClick; }
            set
            {
                _IsMoreClick = value;
                RaisePropertyChanged("IsMoreClick");
            }
        }

        private Visibility _IsMoreTextVisible;
        public Visibility IsMoreTextVisible
        {
            get { return _IsMoreTextVisible; }
            set
            {
                _IsMoreTextVisible = value;
                RaisePropertyChanged("IsMoreTextVisible");
            }
        }

        private SmartSearchInput _InputData = null;
        public SmartSearchInput InputData
        {
            get { return _InputData; }
            set
            {
                _InputData = value;
                RaisePropertyChanged("InputData");
            }
        }

        /// <summary>
        /// True only when this module was requested (ModulePermission is not null) and Result is
        /// empty; a scrip-only search with no rows gives false.
        /// </summary>
        public bool IsNoRecordsFound
        {
            get
            {
                if (ModulePermission == null || Result.Count > 0)
                    return false;
                
                return true;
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

        public void UpdateResult(SmartSearchInput data, bool  isMore)
        {
            try
            {
                Result.Clear();
                InputData = data;

                IsMoreTextVisible = Visibility.Collapsed;
                canShowMoreClick = false;

                // Recreated on every call, so arguments from an earlier search never carry over.
                arrParams = new object[3];
                // The module-requested path is taken only when the module is in the input and the
                // input is not a focused-module search; otherwise the scrip path below is tried.
                if (ModulePermission != null && !data.IsFocusedModule)
                {
                    arrParams[0] = data.Params.ContainsKey(SS_Params.ScripName) ? data.Params[SS_Params.ScripName] : string.Empty;
                    arrParams[1] = data.Params.ContainsKey(SS_Params.EarningsInterval) ? data.Params[SS_Params.EarningsInterval] : string.Empty;
                    arrParams[2] = data.Params.ContainsKey(SS_Params.EarningStatus) ? ((SS_EarningStatus)data.Params[SS_Params.EarningStatus]).ToString() : string.Empty;

                    // When earnings is the only module listed, the full list is shown (IsMoreClick
                    // true); with several modules it returns to the compact view. When isMore is
                    // true, the current state is left as it is.
                    if (data.Modules.Count() == 1)
                    {
                        if (!isMore)
                            if (!IsMoreClick)
                                IsMoreClick = true;
                    }
                    else
                        if (!isMore)
                            if (IsMoreClick)
                                IsMoreClick = false;


                    canShowMoreClick = true;
                    SendRequest();
                }
                else if (data.Scrips.Count() > 0)
                {
                    // A scrip search sends nothing when other modules are listed and the first is
                    // not MARKETDEPTH; the flags are still refreshed before returning.
                    if (data.Modules.Count() > 0 && !data.IsFocusedModule && data.Modules.First().ModuleName != SS_Modules.MARKETDEPTH)
                    {
                        AfterResultModified();
                        return;
                    }

                    // The interval is left empty, so this request carries only the scrip name.
                    arrParams[0] = data.Scrips.First().ScripName;
                    arrParams[1] = string.Empty;
                    SendRequest();
                }

                AfterResultModified();
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so the panel keeps its cleared state.
                SSUtility.Log("Earnings OnSearchChange " + ex.StackTrace + " : " + ex.Message, LogType.Exception);
            }
        }

        /// <summary>
        /// Shows the "more" text whenever the full list is active, then notifies the derived
        /// properties that depend on Result and InputData.
        /// </summary>
        private void AfterResultModified()
        {
            if (IsMoreClick)
                IsMoreTextVisible = Visibility.Visible;

            RaisePropertyChanged("IsNoRecordsFound");
            RaisePropertyChanged("IsVisible");
        }

        private void SendRequest()
        {
            if (SSUtility.OnSendSearchNewsReq != null)
                SSUtility.OnSendSearchNewsReq(SS_Modules.EARNINGS, arrParams);
        }

        public void SearchResult()
        {
            try
            {
                List<ISearchResult> lstSymbolData = SSUtility.GetTempList();
                if (SSUtility.OnSearchInNews != null)
                {
                    // The temporary list from GetTempList is replaced by this call's result when
                    // the handler exists; a null result adds nothing.
                    lstSymbolData = SSUtility.OnSearchInNews(canShowMoreClick, IsMoreClick, SS_Modules.EARNINGS, arrParams);

                    if (lstSymbolData != null)
                    {
                        if (lstSymbolData.Count > 0)
                        {
                            foreach (ISearchResult objResult in lstSymbolData)
                            {
                                // Caps the compact view at three rows. For example, with
                                // IsMoreClick false and five items, three are added, the "more"
                                // text appears and the loop stops; with IsMoreClick true, all five
                                // are added.
                                if (Result.Count == 3)
                                {
                                    if (!IsMoreClick)
                                    {
                                        IsMoreTextVisible = Visibility.Visible;
                                        break;
                                    }
                                }

                                Result.Add(objResult);
                            }
                        }
                    }
                }
                AfterResultModified();

                // Writes the parsed SS_EarningInterval into InputData.Params only when the key is
                // absent, so an existing value is never overwritten.
                if (!string.IsNullOrWhiteSpace(Convert.ToString(arrParams[1])))
                {
                    if (!InputData.Params.ContainsKey(SS_Params.EarningsInterval))
                        InputData.Params[SS_Params.EarningsInterval] = Enum.Parse(typeof(SS_EarningInterval), Convert.ToString(arrParams[1]));
                }
            }
            catch (Exception ex)
            {
                SSUtility.Log("Earnings SearchResult " + ex.StackTrace + " : " + ex.Message, LogType.Exception);
            }
        }

        /// <summary>
        /// Empties the results, drops the input and leaves expanded mode; with InputData null,
        /// ModulePermission becomes null, so IsNoRecordsFound is false and IsVisible collapses.
        /// </summary>
        public void ClearResult()
        {
            Result.Clear();
            InputData = null;
            IsMoreClick = false;

            AfterResultModified();
        }

        /// <summary>
        /// Returns the first EARNINGS or EVENTS entry in the input's module list, or null when
        /// there is no input, no modules or an exception.
        /// </summary>
        private SearchModule ModulePermission
        {
            get
            {
                try
                {                    
                    if (InputData != null)
                    {
                        if (InputData.Modules.Count() > 0)
                            return InputData.Modules.FirstOrDefault(o => o.ModuleName == SS_Modules.EARNINGS || o.ModuleName == SS_Modules.EVENTS);
                    }

                    return null;
                }
                catch (Exception ex)
                {
                    SSUtility.Log("Earnings ModulePermission " + ex.StackTrace + " : " + ex.Message, LogType.Exception);
                    return null;
                }              
            }
        }
    }
}
