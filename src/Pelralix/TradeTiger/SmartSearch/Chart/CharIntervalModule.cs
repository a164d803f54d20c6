/*
 * Builds a bindable list of chart-interval search results when a smart-search input targets the
 * CHART module and its ChartSuggestionPanel parameter includes CHARTINTERVAL. UpdateResult empties
 * Result and stores the input. It then sets IsMoreClick from whether CHARTINTERVAL is the only
 * panel option, and copies items from SSUtility.GetSearchData, stopping at three unless
 * IsMoreClick is set. IsVisible and IsNoRecordsFound have no backing fields: they are recomputed
 * on each read from Result and from the same input checks, repeated in IsSearchFromChartPanel. All
 * change notifications go through one delegate field that is updated without locks.
 */
using System.Collections.Generic;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using System.Threading;

namespace Pelralix.TradeTiger.SmartSearch.Chart
{
    class CharIntervalModule : INotifyPropertyChanged, IModule
    {
        /// <summary>
        /// Backing delegate for PropertyChanged; the custom accessors swap it atomically so that
        /// concurrent subscribe and unsubscribe calls don't overwrite each other's changes.
        /// </summary>
        private PropertyChangedEventHandler _propChange;
        private ObservableCollection<ISearchResult> _result = new ObservableCollection<ISearchResult>();
        private ISearchResult _selectedItem;    
        /// <summary>
        /// When true, UpdateResult adds every result instead of stopping at three; UpdateResult
        /// only changes it on calls where isMore is false.
        /// </summary>
        private bool _isMoreClick = false;
        /// <summary>
        /// UpdateResult resets this to collapsed on every call before deciding whether to show it.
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
                    // CompareExchange returns the delegate it found; if another thread replaced
                    // _propChange since the read, that differs from prevhandler and the loop
                    // rebuilds the combined delegate from the newer value.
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
                    // Same retry pattern as add; Delegate.Remove returns the list unchanged when
                    // the handler was never subscribed.
                    PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)Delegate.Remove(prevhandler, value);
                    handler = Interlocked.CompareExchange(ref _propChange, newHandler, prevhandler);
                } while (handler != prevhandler);
            }
        }
        public void RaisePropertyChangedEvent(string propertyName)
        {
            // Does nothing when there are no subscribers.
            if (_propChange != null)
                _propChange(this, new PropertyChangedEventArgs(propertyName));
        }

        public string Header { get { return Translation.Header; } }

        public SS_Modules ModuleName { get { return SS_Modules.CHARTINTERVAL; } }

        /// <summary>
        /// Fixed value; the recent-charts module in the same folder reports 20.
        /// </summary>
        public int Priority { get { return 21; } }

        public ObservableCollection<ISearchResult> Result
        {
            get { return _result; }
        }

        public ISearchResult SelectedItem
        {
            get { return _selectedItem; }
            set { _selectedItem = value; RaisePropertyChangedEvent("SelectedItem"); }
        }

        public System.Windows.Visibility IsVisible
        {
            get
            {
                // Visible when there are results, or when the chart panel asked for intervals and
                // nothing came back, so an empty "no records" state can still be shown.
                return (this.Result.Count > 0 || this.IsNoRecordsFound) ? System.Windows.Visibility.Visible : Visibility.Collapsed;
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
            // Notifies under a name taken from FuncGetSetPropertyName.Conv instead of a literal
            // string.
            set { _inputdata = value; RaisePropertyChangedEvent(FuncGetSetPropertyName.Conv(87).Enc); }
        }

        public bool IsNoRecordsFound
        {
            get
            {
                bool isNoRecordsFound = false;
                // True only for an empty Result from a chart-panel interval search; an empty
                // Result from any other input stays false.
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
        /// Rebuilds Result from scratch on every call. With isMore true, IsMoreClick keeps its
        /// current value; with it false, the flag follows the panel list as set below.
        /// </summary>
        public void UpdateResult(SmartSearchInput data, bool isMore)
        {
            this.Result.Clear();
            this.InputData = data;
            this.IsMoreTextVisible = Visibility.Collapsed;
            if (InputData != null)
            {
                // Every nested check must pass before anything is loaded; if any fails, Result
                // stays empty and only the final IsMoreClick check decides the more text.
                if (this.InputData.Modules.Count > 0 && this.InputData.Modules.Any(p => p.Module == SS_Modules.CHART))
                {
                    if (this.InputData.Params.ContainsKey(SS_Params.ChartSuggestionPanel))
                    {
                        // The as cast yields null when the stored value is not a
                        // List<SS_ChartEnum>, which skips loading rather than throwing.
                        List<SS_ChartEnum> lstChartEnum = this.InputData.Params[SS_Params.ChartSuggestionPanel] as List<SS_ChartEnum>;
                        if (lstChartEnum != null)
                        {
                            if (lstChartEnum.Any(p => p == SS_ChartEnum.CHARTINTERVAL))
                            {
                                // Example: a panel list of [CHARTINTERVAL] sets the flag, so all
                                // results are shown; a list of [CHARTINTERVAL, RESENTCHART] clears
                                // it, so at most three are shown.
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
                                // GetSearchData is invoked as a delegate, so a null value is
                                // checked first and leaves Result empty.
                                if (SSUtility.GetSearchData != null)
                                {
                                    foreach (ISearchResult item in SSUtility.GetSearchData(this.ModuleName, this.InputData.Params))
                                    {
                                        // The cap is checked before adding. With five items and
                                        // the flag off, three are added and the fourth shows the
                                        // more text. With exactly three items the loop ends
                                        // normally and the text stays collapsed.
                                        if (this.Result.Count == 3)
                                        {
                                            if (!this.IsMoreClick)
                                            {
                                                this.IsMoreTextVisible = System.Windows.Visibility.Visible;
                                                break;
                                            }
                                        }
                                        this.Result.Add(item);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // With the flag on, the more text shows even when fewer than three items arrived, or
            // when the checks above failed and the flag kept an earlier value.
            if (this.IsMoreClick)
            {
                this.IsMoreTextVisible = System.Windows.Visibility.Visible;
            }
            // Raised only after Result and the flags are final, so bound readers see the finished
            // state.
            RaisePropertyChangedEvent(FuncGetSetPropertyName.Conv(122).Enc);
            RaisePropertyChangedEvent(FuncGetSetPropertyName.Conv(155).Enc);
        }

        /// <summary>
        /// Once InputData is null, IsSearchFromChartPanel is false, so IsNoRecordsFound reads false
        /// and IsVisible reads collapsed.
        /// </summary>
        public void ClearResult()
        {
            this.Result.Clear();
            this.InputData = null;
            this.IsMoreClick = false;
            if (this.IsMoreClick)
            {
                this.IsMoreTextVisible = System.Windows.Visibility.Visible;
            }
            RaisePropertyChangedEvent(FuncGetSetPropertyName.Conv(122).Enc);
            RaisePropertyChangedEvent(FuncGetSetPropertyName.Conv(155).Enc);
        }

        /// <summary>
        /// Repeats UpdateResult's checks against the stored InputData. Any exception is logged and
        /// treated as false, so the getters that call this never throw from it.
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
                                if (lstChartEnum.Any(p => p == SS_ChartEnum.CHARTINTERVAL))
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
                // The message arguments come from FuncStaticLog.Conv, and the exception text and
                // method name come from SSUtility helpers.
                SSUtility.Log(SSUtility.GetExceptionDetails(FuncStaticLog.Conv(131).Enc, SSUtility.GetErrorMessageDetails(ex), FuncStaticLog.Conv(522).Enc, SSUtility.GetMethodName(ex)), LogType.Exception);
                return false;
            }
        }
    }
}
