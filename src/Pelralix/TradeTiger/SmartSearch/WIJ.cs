/*
 * Searches corporate actions in two steps through static callbacks on SSUtility. UpdateResult
 * turns the search input into a three-slot filter and sends a request with it. GetResearchData
 * later fetches the matching items with the same filter and fills Result, capped at three unless
 * more mode is on. The filter, IsGettingResearch, IsMoreClick and InputData are shared state that
 * UpdateResult sets and GetResearchData reads, so UpdateResult must run first. Each step ends by
 * raising change notifications for IsVisible and IsNoRecordsFound.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using Pelralix.TradeTiger;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.SmartSearch
{


    #region Class Section

    internal class CorporateActionsModule : INotifyPropertyChanged, IModule
    {
        #region Variable Section

        /// <summary>
        /// Slot 0 holds the scrip name, slot 1 the interval, and slot 2 the action type's
        /// description. The same array is passed to both the request and the fetch callbacks.
        /// </summary>
        private Object[] objFilterInput;

        /// <summary>
        /// Set true only on the path where this module is named in the input. It keeps the panel
        /// visible while results are pending and is passed to the fetch callback.
        /// </summary>
        private Boolean IsGettingResearch;

        #region PropertyChangedEventHandler

        private PropertyChangedEventHandler objPropertyChanged;

        #endregion

        private ObservableCollection<ISearchResult> objResult;
        private ISearchResult objSelectedItem;
        private bool miIsMoreClick;
        private Visibility miIsMoreTextVisible;
        private SmartSearchInput inputData;

        #endregion

        #region Constructor Section

        public CorporateActionsModule()
        {
            objResult = new ObservableCollection<ISearchResult>();
        }

        #endregion

        #region Interface Implementation Section

        #region INotifyPropertyChanged Member

        /// <summary>
        /// Add and remove swap the delegate without a lock. CompareExchange only stores the
        /// combined delegate if the field still holds the value that was read; otherwise the loop
        /// retries with the newer value, so concurrent subscriptions are not lost.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler handler = objPropertyChanged;
                PropertyChangedEventHandler newHandler;
                do
                {
                    newHandler = handler;
                    PropertyChangedEventHandler temp = (PropertyChangedEventHandler)Delegate.Combine(newHandler, value);
                    handler = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref objPropertyChanged, temp, newHandler);
                } while (handler != newHandler);
            }

            remove
            {
                PropertyChangedEventHandler handler = objPropertyChanged;
                PropertyChangedEventHandler newHandler;
                do
                {
                    newHandler = handler;
                    PropertyChangedEventHandler temp = (PropertyChangedEventHandler)Delegate.Remove(newHandler, value);
                    handler = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref objPropertyChanged, temp, newHandler);
                } while (handler != newHandler);
            }
        }

        public void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local first, so a concurrent remove between the null
            // check and the call cannot leave it null.
            PropertyChangedEventHandler handler = objPropertyChanged;

            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region IGenericSearch Members

        public string Header
        {
            get { return BaseGlobalData.CorporateActionsHeaderText; }
        }

        public SS_Modules ModuleName
        {
            get { return SS_Modules.CORPORATEACTIONS; }
        }

        public int Priority
        {
            get { return 13; }
        }

        public ObservableCollection<ISearchResult> Result
        {
            get { return objResult; }
        }

        public ISearchResult SelectedItem
        {
            get { return objSelectedItem; }
            set
            {
                objSelectedItem = value;
                OnPropertyChanged("SelectedItem");
            }
        }

        public Visibility IsVisible
        {
            // The panel stays visible while a module-specific search is pending, even before any
            // items arrive.
            get { return (objResult.Count > 0 || this.IsGettingResearch) ? Visibility.Visible : Visibility.Collapsed; }
        }

        public bool IsMoreClick
        {
            get { return miIsMoreClick; }
            set
            {
                miIsMoreClick = value;
                OnPropertyChanged("IsMoreClick");
            }
        }

        public Visibility IsMoreTextVisible
        {
            get { return this.miIsMoreTextVisible; }
            set
            {
                this.miIsMoreTextVisible = value;
                OnPropertyChanged("IsMoreTextVisible");
            }
        }

        public SmartSearchInput InputData
        {
            get { return inputData; }
            set
            {
                inputData = value;
                this.OnPropertyChanged("InputData");
            }
        }

        #endregion

        #endregion

        #region Property Section

        #region IsNoRecordsFound

        public bool IsNoRecordsFound
        {
            get
            {
                // Reports no records only when corporate actions or events were requested. A
                // scrip-only search with no results leaves this false.
                if (this.GetInputModules() != null && this.objResult.Count <= 0)
                    return true;
                return false;
            }
        }

        #endregion

        public List<KeywordDetail> GetKeywords(string aliasName)
        {
            // Keyword lookup is not supported here; callers get NotSupportedException.
            throw new NotSupportedException();
        }

        public void LoadKeywords()
        {
            throw new NotSupportedException();
        }

        #endregion

        #region ISearchModule Members

        /// <summary>
        /// Chooses between a module-specific search and a scrip-only fallback. If neither applies,
        /// no request is sent and the cleared result stays empty. Exceptions are logged and
        /// swallowed, so the result may already be cleared when one occurs.
        /// </summary>
        public void UpdateResult(SmartSearchInput data, bool isMore)
        {
            try
            {
                objResult.Clear();
                this.InputData = data;
                this.IsMoreTextVisible = Visibility.Collapsed;

                IsGettingResearch = false;
                objFilterInput = new object[3];

                // A focused search skips this path even when the module is listed, and falls to
                // the scrip check below.
                if (GetInputModules() != null && data.IsFocusedModule == false)
                {
                    objFilterInput[0] = data.Params.ContainsKey(SS_Params.ScripName) ? data.Params[SS_Params.ScripName] : String.Empty;
                    objFilterInput[1] = data.Params.ContainsKey(SS_Params.CorporateActionInterval) ? data.Params[SS_Params.CorporateActionInterval] : String.Empty;
                    // The stored type is cast to the enum and sent as its description. A missing
                    // key leaves the slot empty.
                    objFilterInput[2] = data.Params.ContainsKey(SS_Params.CorporateActionType) ? ((SS_CorporateActionsType)data.Params[SS_Params.CorporateActionType]).GetDescription() : String.Empty;

                    // When isMore is false, one listed module turns more mode on and several turn
                    // it off. For example, [CORPORATEACTIONS] sets IsMoreClick true, while
                    // [CORPORATEACTIONS, NEWS] sets it false. A "more" request keeps the current
                    // mode.
                    if (data.Modules.Count == 1)
                    {
                        if (!isMore)
                        {
                            if (!IsMoreClick)
                                IsMoreClick = true;
                        }
                    }
                    else
                        if (!isMore)
                        {
                            if (IsMoreClick)
                                IsMoreClick = false;
                        }

                    IsGettingResearch = true;
                    this.ReceiveResearchData();
                }
                else
                {
                    // The fallback needs at least one scrip and either no modules, a focused
                    // search, or market depth as the first module. Only slots 0 and 1 are filled
                    // here, so slot 2 stays null. IsGettingResearch stays false, so visibility
                    // depends on results alone.
                    if (data.Scrips.Count > 0 && (data.Modules.Count <= 0 || data.IsFocusedModule == true || data.Modules.First().ModuleName == SS_Modules.MARKETDEPTH))
                    {
                        objFilterInput[0] = data.Scrips.First().ScripName;
                        objFilterInput[1] = string.Empty;
                        ReceiveResearchData();
                    }
                }

                CheckVisibility();
            }
            catch (Exception ex)
            {
                SSUtility.Log("Exception: " + ex.Message + " StackTrace: " + ex.StackTrace, LogType.Exception);
            }
        }

        private void CheckVisibility()
        {
            // Only ever turns the more text on. Hiding it is done by the callers that reset it to
            // Collapsed.
            if (IsMoreClick)
                IsMoreTextVisible = Visibility.Visible;

            OnPropertyChanged("IsVisible");
            OnPropertyChanged("IsNoRecordsFound");
        }

        private void ReceiveResearchData()
        {
            // If no request handler is attached, nothing is sent and no fetch follows from it.
            if (SSUtility.OnSendSearchNewsReq != null)
                SSUtility.OnSendSearchNewsReq(SS_Modules.CORPORATEACTIONS, objFilterInput);
        }

        /// <summary>
        /// Gets the corporate actions data and adds it to the result list.
        /// </summary>
        public void GetResearchData()
        {
            try
            {
                List<ISearchResult> corporateActionsData = new List<ISearchResult>();
                if (SSUtility.OnSearchInNews != null)
                {
                    IsMoreTextVisible = Visibility.Collapsed;
                    // More mode is cleared just before the fetch and is passed into it as false.
                    IsMoreClick = false;

                    // Relies on objFilterInput from UpdateResult. Before that it is null, and the
                    // failure is caught and logged below.
                    corporateActionsData = SSUtility.OnSearchInNews(IsGettingResearch, IsMoreClick, SS_Modules.CORPORATEACTIONS, objFilterInput);
                    if (corporateActionsData != null)
                    {
                        if (corporateActionsData.Count > 0)
                        {
                            foreach (ISearchResult ic in corporateActionsData)
                            {
                                // Once three items are held and more mode is off, the loop shows
                                // the more text and stops. For example, with five items returned,
                                // three are added and the fourth ends the loop.
                                if (objResult.Count == 3)
                                {
                                    if (!this.IsMoreClick)
                                    {
                                        this.IsMoreTextVisible = Visibility.Visible;
                                        break;
                                    }
                                }

                                objResult.Add(ic);
                            }
                        }
                    }
                }

                CheckVisibility();

                // The interval that was searched is written back into the input parameters as its
                // enum value, parsed from its name. It is added only when the key
                // is absent, because Dictionary.Add would throw on a duplicate key.
                if (!String.IsNullOrEmpty(Convert.ToString(objFilterInput[1])))
                {
                    if (!this.InputData.Params.ContainsKey(SS_Params.CorporateActionInterval))
                        this.InputData.Params.Add(SS_Params.CorporateActionInterval, Enum.Parse(typeof(SS_CorporateActionsInterval), Convert.ToString(objFilterInput[1])));
                }
            }
            catch (Exception ex)
            {
                SSUtility.Log("Exception: " + ex.Message + " StackTrace: " + ex.StackTrace, LogType.Exception);
            }
        }

        /// <summary>
        /// With InputData null, GetInputModules returns null, so IsNoRecordsFound reads false after
        /// clearing.
        /// </summary>
        public void ClearResult()
        {
            this.objResult.Clear();
            this.InputData = null;
            this.IsMoreClick = false;
            CheckVisibility();
        }

        /// <summary>
        /// Returns the first listed module that is either corporate actions or events, so a request
        /// for events also drives this module. Returns null when there is no input or no modules,
        /// and also when the lookup throws, which is logged.
        /// </summary>
        private SearchModule GetInputModules()
        {
            try
            {
                if (this.InputData != null)
                {
                    if (this.InputData.Modules.Count > 0)
                        return this.InputData.Modules.FirstOrDefault(mods => mods.ModuleName == SS_Modules.CORPORATEACTIONS || mods.ModuleName == SS_Modules.EVENTS);
                }

                return null;
            }
            catch (Exception ex)
            {
                SSUtility.Log("Exception: " + ex.Message + " StackTrace: " + ex.StackTrace, LogType.Exception);
                return null;
            }
        }

        #endregion
    }

    #endregion
}
