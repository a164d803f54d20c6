/*
 * Builds a bindable list of recently viewed charts when a smart-search input targets the CHART
 * module and its ChartSuggestionPanel parameter includes RESENTCHART. UpdateResult empties Result
 * and stores the input. It then sets IsMoreClick from whether RESENTCHART is the only panel
 * option, and turns each entry of the shared storage manager's lstLastViewd10Charts into an
 * SS_RecentChartModel, stopping at three unless IsMoreClick is set. IsVisible and IsNoRecordsFound
 * are recomputed on each read from Result and from the input checks in IsSearchFromChartPanel.
 * Change notifications go through one delegate field that is updated without locks.
 */
using System.Collections.Generic;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Pelralix.TradeTiger.Global;
using System.ComponentModel;
using System.Windows;
using System.Threading;

namespace Pelralix.TradeTiger.SmartSearch.Chart
{
    class RecentsChartModule : INotifyPropertyChanged, IModule
    {
        /// <summary>
        /// Backing delegate for PropertyChanged; the accessors below replace it with
        /// compare-and-swap, so a subscribe or unsubscribe racing on another thread is not lost.
        /// </summary>
        private PropertyChangedEventHandler _propChange;
        private ObservableCollection<ISearchResult> _result = new ObservableCollection<ISearchResult>();
        private ISearchResult _selectedItem;    
        /// <summary>
        /// When true, every stored recent chart is listed instead of the first three; UpdateResult
        /// only changes it on calls where isMore is false.
        /// </summary>
        private bool _isMoreClick = false;
        /// <summary>
        /// UpdateResult sets this back to collapsed at the start of each call.
        /// </summary>
        private Visibility _isMoreTextVisible = System.Windows.Visibility.Collapsed;
        private SmartSearchInput _inputdata;
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler handler = _propChange;
                PropertyChangedEventHandler prevhandler;
                do
                {
                    prevhandler = handler;
                    PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)Delegate.Combine(prevhandler, value);
                    // CompareExchange returns what it found; a mismatch with prevhandler means
                    // another thread changed the field, so the combine is redone from that newer
                    // value.
                    handler = Interlocked.CompareExchange(ref _propChange, newHandler, prevhandler);
                } while (handler != prevhandler);
            }
            remove
            {
                PropertyChangedEventHandler handler = _propChange;
                PropertyChangedEventHandler prevhandler;
                do
                {
                    prevhandler = handler;
                    PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)Delegate.Remove(prevhandler, value);
                    // Same retry loop as add; removing a handler that was never added leaves the
                    // delegate list as it was.
                    handler = Interlocked.CompareExchange(ref _propChange, newHandler, prevhandler);
                } while (handler != prevhandler);
            }
        }
        public void RaisePropertyChangedEvent(string propertyName)
        {
            // Skipped when no one has subscribed.
            if (_propChange != null)
                _propChange(this, new PropertyChangedEventArgs(propertyName));
        }

        public string Header { get { return Translation.Header; } }

        public SS_Modules ModuleName { get { return SS_Modules.RECENTSCHARTS; } }

        /// <summary>
        /// Fixed value; the chart-interval module in the same folder reports 21.
        /// </summary>
        public int Priority { get { return 20; } }

        public ObservableCollection<ISearchResult> Result
        {
            get { return _result; }
        }

        public ISearchResult SelectedItem
        {
            get { return _selectedItem; }
            set { _selectedItem = value; RaisePropertyChangedEvent("SelectedItem"); }
        }
        
        public Visibility IsVisible
        {
            get
            {
                // Visible when there are recent charts to list, or when the panel asked for
                // recents and none were found, so a "no records" state can still show.
                return (this.Result.Count > 0 || this.IsNoRecordsFound) ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public bool IsMoreClick
        {
            get { return _isMoreClick; }
            set { _isMoreClick = value; RaisePropertyChangedEvent("IsMoreClick"); }
        }

        public System.Windows.Visibility IsMoreTextVisible
        {
            get { return _isMoreTextVisible; }
            set { _isMoreTextVisible = value; RaisePropertyChangedEvent("IsMoreTextVisible"); }
        }

        public SmartSearchInput InputData
        {
            get { return _inputdata; }
            // Notifies under a name produced by FuncGetSetPropertyName.Conv.
            set { _inputdata = value; RaisePropertyChangedEvent(FuncGetSetPropertyName.Conv(177).Enc); }
        }

        public bool IsNoRecordsFound
        {
            get
            {
                bool isNoRecordsFound = false;
                // True only when the chart panel asked for recent charts and Result ended up
                // empty, for example when the stored list is null or has no entries.
                if (this.IsSearchFromChartPanel() && this.Result.Count == 0)
                {
                    isNoRecordsFound = true;
                }
                return isNoRecordsFound;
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
        /// Always starts from an empty Result. isMore true preserves IsMoreClick from earlier
        /// calls; isMore false sets it to true when RESENTCHART is alone in the panel list and to
        /// false otherwise.
        /// </summary>
        public void UpdateResult(SmartSearchInput data, bool isMore)
        {
            this.Result.Clear();
            this.InputData = data;
            this.IsMoreTextVisible = Visibility.Collapsed;
            if (InputData != null)
            {
                // Any failed check in this chain leaves Result empty; IsMoreTextVisible is then
                // decided only by IsMoreClick after the chain.
                if (this.InputData.Modules.Count > 0 && this.InputData.Modules.Any(p => p.Module == SS_Modules.CHART))
                {
                    if (this.InputData.Params.ContainsKey(SS_Params.ChartSuggestionPanel))
                    {
                        // The as cast gives null for a value of another type, which skips loading
                        // instead of throwing.
                        List<SS_ChartEnum> lstChartEnum = this.InputData.Params[SS_Params.ChartSuggestionPanel] as List<SS_ChartEnum>;
                        if (lstChartEnum != null)
                        {
                            if (lstChartEnum.Any(p => p == SS_ChartEnum.RESENTCHART))
                            {
                                // Example: a list of [RESENTCHART] turns the flag on and every
                                // stored chart is listed; [RESENTCHART, CHARTINTERVAL] turns it
                                // off and at most three are listed.
                                if (lstChartEnum.Count == 1)
                                {
                                    if (!isMore)
                                    {
                                        if (!this.IsMoreClick)
                                        {
                                            this.IsMoreClick = true;
                                        }
                                    }
                                }
                                else
                                {
                                    if (!isMore)
                                    {
                                        if (this.IsMoreClick)
                                        {
                                            this.IsMoreClick = false;
                                        }
                                    }
                                }
                                // Read fresh from the shared storage manager on each call; a null
                                // list adds nothing.
                                List<ChartPage> _recentChart = Pelralix.TradeTiger.Global.Store.StorageManager.GetSharedStorageManager().lstLastViewd10Charts;
                                if (_recentChart != null)
                                {
                                    for (int i = 0; i < _recentChart.Count; i++)
                                    {
                                        // The cap is checked before each add. Given five stored
                                        // charts and the flag off, three are added and the fourth
                                        // shows the more text; with exactly three the loop
                                        // finishes and the text stays collapsed.
                                        if (this.Result.Count == 3)
                                        {
                                            if (!this.IsMoreClick)
                                            {
                                                this.IsMoreTextVisible = System.Windows.Visibility.Visible;
                                                break;
                                            }
                                        }
                                        // Each result copies only the exchange and scrip code from
                                        // the stored ChartPage, in stored order.
                                        SS_RecentChartModel recentChart = new SS_RecentChartModel();
                                        recentChart.Exchange = _recentChart[i].Exchange;
                                        recentChart.Scrip = _recentChart[i].ScripCode;
                                        this.Result.Add(recentChart);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // With the flag on, the more text shows even when fewer than three charts were listed
            // or the checks above failed.
            if (this.IsMoreClick)
            {
                this.IsMoreTextVisible = System.Windows.Visibility.Visible;
            }
            // Raised after Result and the flags are settled, under names taken from
            // FuncGetSetPropertyName.Conv.
            RaisePropertyChangedEvent(FuncGetSetPropertyName.Conv(237).Enc);
            RaisePropertyChangedEvent(FuncGetSetPropertyName.Conv(270).Enc);

        }

        /// <summary>
        /// After InputData becomes null, IsSearchFromChartPanel returns false, so IsNoRecordsFound
        /// reads false and IsVisible reads collapsed.
        /// </summary>
        public void ClearResult()
        {
            this.Result.Clear();
            this.IsMoreClick = false;
            this.InputData = null;
            if (this.IsMoreClick)
            {
                this.IsMoreTextVisible = System.Windows.Visibility.Visible;
            }
            RaisePropertyChangedEvent(FuncGetSetPropertyName.Conv(237).Enc);
            RaisePropertyChangedEvent(FuncGetSetPropertyName.Conv(270).Enc);
        }

        /// <summary>
        /// Mirrors the checks in UpdateResult against the stored InputData. Any exception is logged
        /// and reported as false, so IsNoRecordsFound and IsVisible never throw from here.
        /// </summary>
        private bool IsSearchFromChartPanel()
        {
            try
            {
                if (this.InputData != null)
                {
                    if (this.InputData.Modules.Count > 0 && this.InputData.Modules.Any(p => p.Module == SS_Modules.CHART))
                    {
                        if (this.InputData.Params.ContainsKey(SS_Params.ChartSuggestionPanel))
                        {
                            List<SS_ChartEnum> lstChartEnum = this.InputData.Params[SS_Params.ChartSuggestionPanel] as List<SS_ChartEnum>;
                            if (lstChartEnum != null)
                            {
                                if (lstChartEnum.Any(p => p == SS_ChartEnum.RESENTCHART))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                // Logged with message arguments from FuncStaticLog.Conv, plus the exception
                // details and method name from SSUtility.
                SSUtility.Log(SSUtility.GetExceptionDetails(FuncStaticLog.Conv(488).Enc, SSUtility.GetErrorMessageDetails(ex), FuncStaticLog.Conv(941).Enc, SSUtility.GetMethodName(ex)), LogType.Exception);
                return false;
            }
        }
    }
}
