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

    internal partial class AlphaDeliveryPicksModule : INotifyPropertyChanged, IModule
    {
        #region Variable Section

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

        public AlphaDeliveryPicksModule()
        {
            // The result collection is created once and only cleared afterwards, so UI bindings to
            // Result stay attached.
            objResult = new ObservableCollection<ISearchResult>();
        }

        #endregion

        #region Interface Implementation Section

        #region INotifyPropertyChanged Member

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
                    // Lock-free subscribe. The loop retries until no other thread has changed the
                    // handler in between.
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
                    // Lock-free unsubscribe, using the same retry rule as add.
                    handler = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref objPropertyChanged, temp, newHandler);
                } while (handler != newHandler);
            }
        }

        public void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local to avoid a race with a concurrent unsubscribe.
            PropertyChangedEventHandler handler = objPropertyChanged;

            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region IGenericSearch Members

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
            get { return (objResult.Count > 0 || this.IsGettingEMail) ? Visibility.Visible : Visibility.Collapsed; }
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

        public string Header
        {
            get { return BaseGlobalData.AlphaDeliveryPicksHeaderText; }
        }

        public SS_Modules ModuleName
        {
            get { return SS_Modules.ALPHADELIVERYPICKS; }
        }

        public int Priority
        {
            // Fixed ordering value for this source among the search modules.
            get { return 7; }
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
                // "No records" is reported only when delivery picks was explicitly requested. A
                // research-only request does not count.
                if (this.GetInputModules() != null && this.objResult.Count <= 0)
                    return true;

                return false;
            }
        }

        #endregion

        #endregion

        #region ISearchModule Members

        public void UpdateResult(SmartSearchInput data, bool isMore)
        {
            this.objResult.Clear();
            this.InputData = data;
            this.IsMoreTextVisible = Visibility.Collapsed;

            // A research or delivery-picks request both search by symbol and call status. Missing
            // parameters become empty strings.
            if (data.Modules.Any(mods => mods.ModuleName == SS_Modules.RESEARCH || mods.ModuleName == SS_Modules.ALPHADELIVERYPICKS))
            {
                Object symbol = data.Params.ContainsKey(SS_Params.ScripName) ? data.Params[SS_Params.ScripName] : String.Empty;
                Object callStatus = data.Params.ContainsKey(SS_Params.CallStatus) ? data.Params[SS_Params.CallStatus] : String.Empty;

                // Only a lone delivery-picks request shows the full list. A lone research request,
                // or several modules, is limited to three unless isMore keeps the current state.
                if (data.Modules.Count == 1 && data.Modules[0].ModuleName != SS_Modules.RESEARCH)
                {
                    if (!isMore && !this.IsMoreClick)
                        this.IsMoreClick = true;
                }
                else
                {
                    if (!isMore && this.IsMoreClick)
                        this.IsMoreClick = false;
                }

                // Passes true so the search is treated as module-specific, and passes the current
                // IsMoreClick so the cap at 570 follows it.
                this.GetResearchData(Constants.ResearchType.ALL, true, this.IsMoreClick, new Object[] { Convert.ToString(symbol), Convert.ToString(callStatus) });
            }
            else if (data.Scrips.Count > 0 && (data.Modules.Count <= 0 || data.IsFocusedModule == true || data.Modules.First().ModuleName == SS_Modules.MARKETDEPTH))
            {
                // Scrip-only search, passing just the short scrip text and false for the
                // module-specific flag.
                this.GetResearchData(Constants.ResearchType.ALL, false, this.IsMoreClick, new Object[] { data.Scrips.First().ScripName });
            }

            this.CheckVisibility();
        }

        private void CheckVisibility()
        {
            if (this.IsMoreClick)
                this.IsMoreTextVisible = Visibility.Visible;

            OnPropertyChanged("IsVisible");
            OnPropertyChanged("IsNoRecordsFound");
        }

        /// <summary>
        /// Gets research data and adds it to the result list.
        /// </summary>
        private void GetResearchData(Constants.ResearchType researchType, bool IsGettingEMail, bool isMoreClick, params Object[] parms)
        {
            List<ResearchSmartSearch> researchSmartSearch = new List<ResearchSmartSearch>();

            if (SSUtility.OnSearchInResearch != null)
            {
                // A null or empty reply adds nothing, and the list stays cleared.
                researchSmartSearch = SSUtility.OnSearchInResearch(researchType, IsGettingEMail, parms);

                if (researchSmartSearch != null)
                {
                    if (researchSmartSearch.Count > 0)
                    {
                        foreach (ResearchSmartSearch ic in researchSmartSearch)
                        {
                            // With "more" off, at most three picks are added and a fourth one only
                            // reveals the "more" text. With "more" on, every returned pick is
                            // added.
                            if (objResult.Count == 3 && isMoreClick == false)
                            {
                                this.IsMoreTextVisible = Visibility.Visible;
                                break;
                            }

                            // Each pick is turned into a display row. Target and stop loss are
                            // read as numbers, and the call price is copied as it is.
                            objResult.Add(new SS_CallWatchModel
                            {
                                Reco = ic.Reco,
                                ScripName = ic.ScripName,
                                Price = ic.Price,
                                Target = ic.Target.ToDecimal(),
                                StopLoss = ic.StopLoss.ToDecimal()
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
        /// InputData is cleared before CheckVisibility, so the "nothing found" state is false after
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
        /// Returns the delivery-picks entry from the requested modules, or null when there is no
        /// input, no modules, or an error.
        /// </summary>
        private SearchModule GetInputModules()
        {
            try
            {
                if (this.InputData != null)
                {
                    if (this.InputData.Modules.Count > 0)
                        return this.InputData.Modules.FirstOrDefault(mods => mods.ModuleName == SS_Modules.ALPHADELIVERYPICKS);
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
