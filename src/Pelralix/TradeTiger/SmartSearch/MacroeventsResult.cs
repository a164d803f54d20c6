/*
 * Drives the macro-events section of a search panel. UpdateResult takes a search input and, in one
 * of two ways, fills the shared two-slot arrParams array and fires SSUtility.OnSendSearchNewsReq.
 * The first is when the input lists a MACROEVENTS or EVENTS module; the second is when a scrip was
 * picked. SearchResult then pulls the reply through SSUtility.OnSearchInNews with the same array,
 * so it relies on UpdateResult having set it. Property setters raise PropertyChanged, and
 * AfterResultModified refreshes the derived IsVisible and IsNoRecordsFound.
 */
using Pelralix.TradeTiger.SmartSearch;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace Pelralix.TradeTiger.SmartSearch
{
    class MacroeventsResult : INotifyPropertyChanged, IModule
    {
        /// <summary>
        /// Slot 0 holds the scrip name and slot 1 the macro interval; each is an empty string when
        /// the input lacks that key. The array is shared by SendRequest and SearchResult.
        /// </summary>
        private object[] arrParams;
        public string Header 
        {
            get { return SS_Headers.Search; }
        }        

        /// <summary>
        /// Set to true on the module-requested path and passed to OnSearchInNews with the current
        /// expansion state.
        /// </summary>
        private bool canShowMoreClick;        
        public SS_Modules ModuleName { get { return SS_Modules.MACROEVENTS; } }
        public int Priority { get { return 15; } }
        
        public MacroeventsResult()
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
        /// Hidden only when there are no rows and no "no records" state to display.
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
        /// True only when this module is requested and Result is empty; with no matching module it
        /// is false, which lets IsVisible collapse.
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
                // A fresh array on every call keeps arguments from an earlier search out of the
                // new request.
                arrParams = new object[2];

                // Requires the module in the input's list and a search that is not focused;
                // otherwise the scrip branch is tried.
                if (ModulePermission != null && !data.IsFocusedModule)
                {
                    arrParams[0] = data.Params.ContainsKey(SS_Params.ScripName) ? data.Params[SS_Params.ScripName] : string.Empty;
                    arrParams[1] = data.Params.ContainsKey(SS_Params.MacroInterval) ? data.Params[SS_Params.MacroInterval] : string.Empty;

                    // A lone macro-events module opens the full list; alongside other modules it
                    // returns to the compact view. When isMore is true, IsMoreClick keeps its
                    // current value.
                    if (data.Modules.Count() == 1)
                    {
                        if(!isMore)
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
                    // With other modules listed and the first one not MARKETDEPTH, no scrip
                    // request is sent; only the notifications are refreshed.
                    if (data.Modules.Count() > 0 && !data.IsFocusedModule && data.Modules.First().ModuleName != SS_Modules.MARKETDEPTH)
                    {
                        AfterResultModified();
                        return;
                    }

                    // The interval is empty, so the request is keyed by the scrip name alone.
                    arrParams[0] = data.Scrips.First().ScripName;
                    arrParams[1] = string.Empty;
                    SendRequest();
                }

                AfterResultModified();
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, so the caller continues with the cleared
                // result list.
                SSUtility.Log("MacroEvents OnSearchChange " + ex.StackTrace + " : " + ex.Message, LogType.Exception);
            }
        }

        /// <summary>
        /// Brings the "more" text back whenever the full list is active, then notifies the bindings
        /// that read Result and InputData.
        /// </summary>
        private void AfterResultModified()
        {       
            if (IsMoreClick)
                IsMoreTextVisible = Visibility.Visible;

            RaisePropertyChanged("IsVisible");
            RaisePropertyChanged("IsNoRecordsFound");
        }

        private void SendRequest()
        {
            if (SSUtility.OnSendSearchNewsReq != null)
                SSUtility.OnSendSearchNewsReq(SS_Modules.MACROEVENTS, arrParams);
        }
        
        public void SearchResult()
        {
            try
            {
                List<ISearchResult> lstSymbolData = SSUtility.GetTempList();
                if (SSUtility.OnSearchInNews != null)
                {
                    // Uses the same arrParams as the request; a null or empty reply leaves Result
                    // empty, so IsNoRecordsFound turns true when the module was requested.
                    lstSymbolData = SSUtility.OnSearchInNews(canShowMoreClick, IsMoreClick, SS_Modules.MACROEVENTS, arrParams);

                    if (lstSymbolData != null)
                    {
                        if (lstSymbolData.Count > 0)
                        {
                            foreach (ISearchResult objResult in lstSymbolData)
                            {
                                // Compact mode keeps three rows. For example, four items with
                                // IsMoreClick false give three rows and a visible "more" text;
                                // with IsMoreClick true, all four are added.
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

                // Stores the parsed SS_MacroInterval back into the input only when the key is
                // missing, and never replaces an existing value.
                if (!string.IsNullOrWhiteSpace(Convert.ToString(arrParams[1])))
                {
                    if (!InputData.Params.ContainsKey(SS_Params.MacroInterval))
                        InputData.Params[SS_Params.MacroInterval] = Enum.Parse(typeof(SS_MacroInterval), Convert.ToString(arrParams[1]));
                }
            }
            catch (Exception ex)
            {
                SSUtility.Log("MacroEvents SearchResult " + ex.StackTrace + " : " + ex.Message, LogType.Exception);
            }
        }

        /// <summary>
        /// Clearing InputData makes ModulePermission null, so IsNoRecordsFound becomes false and
        /// IsVisible collapses after the notifications.
        /// </summary>
        public void ClearResult()
        {
            Result.Clear();
            InputData = null;
            IsMoreClick = false;
            AfterResultModified();
        }

        /// <summary>
        /// Returns the first MACROEVENTS or EVENTS entry among the input's modules, or null when
        /// there is no input, the list is empty or an exception occurs.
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
                            return InputData.Modules.FirstOrDefault(o => o.ModuleName == SS_Modules.MACROEVENTS || o.ModuleName == SS_Modules.EVENTS);
                    }                   

                    return null;
                }
                catch (Exception ex)
                {
                    SSUtility.Log("MacroEvents ModulePermission " + ex.StackTrace + " : " + ex.Message, LogType.Exception);
                    return null;
                }              
            }
        }
    }
}
