/*
 * Backs a WPF view that lists call performance records and a summary table for one access module.
 * The Show command checks the date range, clears the list and summary, and raises
 * OnIgniteCallPerformance with a query string so a listener can fetch the data. LoadCalls or
 * LoadXltCalls later move onto the UI dispatcher, reload the list from IgniteBusinessObjects, send
 * a subscription for it, and recompute the summary through EqtyIntradaySeg. Summary rows come from
 * IgniteBusinessObjects.PerfSummaryList and are matched by summaryId. The asset and trade type
 * selections, where ID 0 means All, decide which calls are counted, and ShowChart passes the
 * selected call to OnInvokeGraph.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows;
using System.Windows.Data;
using System.Windows.Threading;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite.Model;
using Pelralix.TradeTiger.OrderServices;
using RelayCommand = Pelralix.TradeTiger.Global.GlobalRelayCommand;

namespace Pelralix.TradeTiger.Ignite.ViewModel
{
    public partial class IgniteCallPerformsVM : Notifier, IIgniteCallPerformsVM
    {
        /// <summary>
        /// ShowData reads this to choose the transaction code and the ModuleId query value. The
        /// constructor's module argument is used only to load asset types and does not set this
        /// field.
        /// </summary>
        public Constants.eAccessModule ModuleID;
        private ObservableCollection<IgPerCallSmmry> _perfSummary = new ObservableCollection<IgPerCallSmmry>();
        /// <summary>
        /// EnqueueTick adds ticks to this queue only while threadProcessTicks is non-null.
        /// </summary>
        private CQueue<Tick> queueTicks = new CQueue<Tick>("CQueue[IgniteCallPerformsVM.Location2-New]");
        private Thread threadProcessTicks;
        private ICollectionView _igniteCallPerfsView;
        /// <summary>
        /// The list the grid shows. ShowCallPerformData and ShowXltCallPerformData replace it as a
        /// whole, and EqtyIntradaySeg reads it to build the summary.
        /// </summary>
        private ObservableCollection<IgniteCallPerformanceVM> _igniteCallPers = new ObservableCollection<IgniteCallPerformanceVM>();
        private RelayCommand _show, _placeOrder, _saveReport;
        public delegate void OnInvokeGraphHandler(string exchangeName, string scripCode);
        private IgniteCallPerformanceVM _selectedIgniteCallPers;
        private CultureInfo _cultureInfo;
        private bool _isShow;
        private bool _isInitByVisibility;
        private bool _isCallLogVis;
        private DateTime _currentDate, _todaysDate, _fromDate, _toDate;
        private IgniteAssetType _selectedAsset;
        private IgniteCallTradeType _selectedTradeType;
        private string _filterstring;
        private List<IgniteAssetType> _igniteAssets;
        private List<IgniteCallTradeType> _igniteTrades;
        #region Constructor
        /// <summary>
        /// Builds the filter lists and default selections. Any exception is logged and the object
        /// is left as far as it got, so later members may see null lists or selections.
        /// </summary>
        public IgniteCallPerformsVM(Constants.eAccessModule module)
        {
            try
            {
                // The default view is taken over the collection instance that exists at this
                // point.
                _igniteCallPerfsView = CollectionViewSource.GetDefaultView(_igniteCallPers);
                IgniteAsset = new List<IgniteAssetType>();
                IgniteTrade = new List<IgniteCallTradeType>();
                ShowCommand = new RelayCommand(ShowData);
                SaveReport = new RelayCommand(IgniteSaveReport, SaveChecker);
                IgniteTrade.AddRange(IgniteBusinessObjects.IgcBusinessObjects.GetIgniteCallTradeType());
                // The "All" entry goes in at index 0 with ID 0. The filters treat ID 0 as matching
                // every call, and EqtyIntradaySeg matches the "All" name when it builds
                // Filterstring.
                IgniteTrade.Insert(0, new IgniteCallTradeType { TradeTypeID = 0, TradeType = "All" });
                IgniteAsset.AddRange(IgniteBusinessObjects.IgcBusinessObjects.GetIgniteAssetTypes(module));
                IgniteAsset.Insert(0, new IgniteAssetType { AssetID = 0, AssetName = "All" });
                SelectedAsset = IgniteAsset[0];
                SelectedTradeType = IgniteTrade[0];
                // The default range runs from a fixed early date to the current exchange time, so
                // a first Show asks for the whole history.
                this.FromDate = Convert.ToDateTime("01-Jan-2000");
                this.ToDate = Constants.ExchangeTime;
                _perfSummary = IgniteBusinessObjects.IgcBusinessObjects.PerfSummaryList;
                // A copy of the current culture with a dd-MMM-yyyy short date pattern, exposed
                // through SetCultureInfo for date display.
                _cultureInfo = new CultureInfo(CultureInfo.CurrentCulture.Name);
                _cultureInfo.DateTimeFormat.ShortDatePattern = "dd-MMM-yyyy";
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnApplicationError(this, ex.ToString());
            }
        }
        #endregion
        #region Public Properties
        public ObservableCollection<IgPerCallSmmry> PerfSummary
        {
            get
            {
                // Each read round-trips the summary list through DataContractSerializer and
                // replaces the field with the copy. After the first read, the field no longer
                // holds the instances from IgniteBusinessObjects.PerfSummaryList, and later
                // writes in EqtyIntradaySeg go to the copy.
                using (var stream = new MemoryStream())
                {
                    var serializer = new DataContractSerializer(typeof(ObservableCollection<IgPerCallSmmry>));
                    serializer.WriteObject(stream, _perfSummary);
                    stream.Seek(0, SeekOrigin.Begin);
                    _perfSummary = (ObservableCollection<IgPerCallSmmry>)serializer.ReadObject(stream);
                }
                return _perfSummary;
            }
            // The setter stores the new collection and raises change notice. The getter still
            // returns a serialized copy of whatever is stored.
            set { NotifyPropertyChanged("PerfSummary", ref _perfSummary, value); }
        }

        public bool IsShow
        {
            get { return _isShow; }
            set
            {
                NotifyPropertyChanged("IsShow", ref _isShow, value);
            }
        }

        public bool IsInitByVis
        {
            get { return _isInitByVisibility; }
            set
            {
                NotifyPropertyChanged("IsInitByVis", ref _isInitByVisibility, value);
            }
        }

        public bool IsCallLogVis
        {
            get { return _isCallLogVis; }
            set
            {
                NotifyPropertyChanged("IsCallLogVis", ref _isCallLogVis, value);
            }
        }

        public ObservableCollection<IgniteCallPerformanceVM> IgniteCallPers
        {
            get { return _igniteCallPers; }
            set
            {
                _igniteCallPers = value;
                NotifyPropertyChanged("IgniteCallPers");
            }
        }

        public DateTime FromDate
        {
            get { return _fromDate; }
            set { _fromDate = value; }
        }

        public DateTime ToDate
        {
            get { return _toDate; }
            set { _toDate = value; }
        }

        /// <summary>
        /// Setting a selection does not recompute the summary. EqtyIntradaySeg reads the current
        /// selections only when a load runs.
        /// </summary>
        public IgniteAssetType SelectedAsset
        {
            get { return _selectedAsset; }
            set
            {
                _selectedAsset = value;
                NotifyPropertyChanged("SelectedAsset", ref _selectedAsset, value);
                // Refresh re-applies any filter or sort on the default view so the grid follows
                // the new asset choice.
                if (_igniteCallPerfsView != null)
                    _igniteCallPerfsView.Refresh();
            }
        }

        public IgniteCallTradeType SelectedTradeType
        {
            get { return _selectedTradeType; }
            set
            {
                _selectedTradeType = value;
                NotifyPropertyChanged("SelectedTradeType", ref _selectedTradeType, value);
            }
        }

        /// <summary>
        /// EqtyIntradaySeg builds this text in three steps, and only the last step goes through
        /// this setter. The view therefore gets one change notice, carrying the complete text.
        /// </summary>
        public string Filterstring
        {
            get { return _filterstring; }
            set
            {
                _filterstring = value;
                NotifyPropertyChanged("Filterstring");
            }
        }

        public CultureInfo SetCultureInfo
        {
            get { return _cultureInfo; }
        }

        public List<IgniteAssetType> IgniteAsset
        {
            get { return _igniteAssets; }
            set { _igniteAssets = value; }
        }

        public List<IgniteCallTradeType> IgniteTrade
        {
            get { return _igniteTrades; }
            set
            {
                _igniteTrades = value;
            }


        }

        #endregion

        #region TickData

        /// <summary>
        /// A tick is queued only when both the call list and the processing thread field are
        /// non-null. Otherwise it is dropped without notice.
        /// </summary>
        public void EnqueueTick(Tick mwvo)
        {
            try
            {
                if (_igniteCallPers != null)
                {
                    if (threadProcessTicks != null)
                        queueTicks.Enqueue(mwvo);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnApplicationError(this, ex.ToString());
            }
        }

        #endregion

        #region Show Call Data
        /// <summary>
        /// A predicate with a collection-view filter signature. Items that are not calls pass. A
        /// call passes when each selection is non-null and its ID either equals the call's ID or is
        /// 0. For example, trade type 0 with asset 2 keeps every call whose AssetID is 2. A null
        /// selection or an exception gives false.
        /// </summary>
        private bool IsCustomFilter(object item)
        {
            bool isValid = false;
            IgniteCallPerformanceVM igCallPerf = item as IgniteCallPerformanceVM;
            if (igCallPerf == null)
                return true;

            try
            {
                isValid = (this.SelectedTradeType != null && (this.SelectedTradeType.TradeTypeID == igCallPerf.TradeID || this.SelectedTradeType.TradeTypeID == 0))
                    && (this.SelectedAsset != null && (this.SelectedAsset.AssetID == igCallPerf.AssetID || this.SelectedAsset.AssetID == 0));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnApplicationError(this, ex.ToString());
            }
            return isValid;
        }

        /// <summary>
        /// Applies the same matching rule as IsCustomFilter without null checks. A null selection
        /// throws here, and the caller's catch logs it.
        /// </summary>
        private bool IsMatchingCall(IgniteCallPerformanceVM call)
        {
            if (call.AssetID == _selectedAsset.AssetID || _selectedAsset.AssetID == 0)
                return call.TradeID == _selectedTradeType.TradeTypeID || _selectedTradeType.TradeTypeID == 0;
            return false;
        }

        /// <summary>
        /// Returns true when Show must stop: From after To, or either date after the exchange time.
        /// Only the first failing rule shows a message. An exception also returns true, so a failed
        /// check never lets the request go ahead.
        /// </summary>
        private bool CheckForDate()
        {
            try
            {
                if (this.FromDate.Date > this.ToDate.Date)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("From date should be less than To date.", "IgniteEngineer Eye", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                    return true;
                }
                // FromDate.Date is midnight, and it is compared with the full exchange time. A
                // From date of today at midnight therefore stays at or before the current exchange
                // time and passes.
                if (this.FromDate.Date > Constants.ExchangeTime)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Please select from date smaller than current trading date.", "IgniteEngineer Eye", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                    return true;
                }
                if (this.ToDate.Date > Constants.ExchangeTime)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Please select to date smaller than current trading date.", "IgniteEngineer Eye", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                    return true;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnApplicationError(this, "Error: " + ex);
                return true;
            }
            return false;
        }

        /// <summary>
        /// The list is cleared and the summary reset to N/A before the request is raised, so stale
        /// rows never appear next to a new range. When no handler is attached, nothing is requested
        /// and IsShow is left as it was.
        /// </summary>
        private void ShowData(object obj)
        {
            try
            {
                if (this.CheckForDate())
                    return;
                this.IgniteCallPers.Clear();
                this.SetPerfSummary();
                string extData = string.Empty;
                if (OnIgniteCallPerformance != null)
                {
                    // Dates are sent as yyyyMMdd, so the default From date becomes 20000101. The
                    // module enum is sent as its integer value.
                    extData = "Token=" + Utility.AccessToken + "&FromDate=" + this.FromDate.ToString("yyyyMMdd") + "&ToDate=" + this.ToDate.ToString("yyyyMMdd") + "&ModuleId=" + ((int)ModuleID).ToString();
                    if (ModuleID == Constants.eAccessModule.IGNITE_CL_EQTY_INTRADAY)
                        OnIgniteCallPerformance(extData, Constants.TradeRequestTranCode.PositionMISEQAPI);
                    else
                        OnIgniteCallPerformance(extData, Constants.TradeRequestTranCode.PositionMISOTHERAPI);
                    // IsShow goes false while the request is in flight. ShowCallPerformData and
                    // ShowXltCallPerformData set it back to true once data is loaded.
                    this.IsShow = false;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnApplicationError(this, ex.ToString());
            }
        }

        #endregion

        #region Place Order
        /// <summary>
        /// Passes the command parameter to OnIgniteSaveReport unchanged. It does nothing when no
        /// handler is attached.
        /// </summary>
        private void IgniteSaveReport(object obj)
        {
            try
            {
                if (OnIgniteSaveReport != null)
                {
                    OnIgniteSaveReport(obj);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnApplicationError(this, ex.ToString());
            }
        }

        /// <summary>
        /// The CanExecute half of SaveReport: saving is enabled only while the list holds at least
        /// one call.
        /// </summary>
        private bool SaveChecker(object obj)
        {
            return _igniteCallPers.Count > 0;
        }
        #endregion

        #region Calculate Summary
        /// <summary>
        /// Recomputes the summary rows from the calls that match the current selections. Each call
        /// status group writes its count into the row whose summaryId equals that status. Statuses
        /// other than 1 and 5 add to callsTotal. Status 3 also supplies its average CostToCost and
        /// its count, and status 4 supplies its count. Rows for statuses with no calls are not
        /// written and keep the N/A from SetPerfSummary.
        /// </summary>
        public void EqtyIntradaySeg()
        {
            try
            {
                // ToList runs the filter once, so the grouping and the counts below work on the
                // same snapshot.
                List<IgniteCallPerformanceVM> callss = _igniteCallPers.Where(this.IsMatchingCall).ToList();

                var obj = (from clCallPerformanceVM in callss
                           group clCallPerformanceVM by clCallPerformanceVM.CallStatusID
                               into g
                               select new
                               {
                                   callStatus = g.Key,
                                   TradeCount = g.Count(),
                                   AvgAdherence = Math.Round(g.Average(p => p.ScripFormat * 100), 2),
                                   AvgHandled = Math.Round(g.Average(p => p.CostToCost), 2),
                               });
                int callsTotal = 0;
                // Row 19 holds the count of all matching calls. If no row carries summaryId 19,
                // IndexOf returns -1 and the indexer throws, which the catch below logs, so
                // nothing after this line runs.
                IgPerCallSmmry callsTot = _perfSummary[_perfSummary.IndexOf(_perfSummary.FirstOrDefault(ins => ins.summaryId == 19))];
                decimal stratesy = 0;
                int nopCount = 0;
                int fopCount = 0;

                callsTot.Value = callss.Count.ToString();
                foreach (var item in obj)
                {
                    var cSummary = _perfSummary.Where(ins => ins.summaryId == item.callStatus).FirstOrDefault();
                    if (cSummary != null)
                    {
                        cSummary.Value = item.TradeCount.ToString();
                        if (item.callStatus != 1 && item.callStatus != 5)
                            callsTotal = callsTotal + item.TradeCount;

                        if (item.callStatus == 3)
                        {
                            nopCount = item.TradeCount;
                            stratesy = item.AvgHandled;
                        }
                        else if (item.callStatus == 4)
                        {
                            fopCount = item.TradeCount;
                        }
                    }
                }

                // This writes by list position 1, not by the summaryId field, so it depends on the
                // order of PerfSummaryList.
                _perfSummary[1].Value = callsTotal.ToString();
                // Row 21 is callsTotal as a percentage of matching calls, rounded to 2 places.
                // With 3 of 4 calls counted this gives 75.00, and with no calls it is N/A. If row
                // 21 or row 18 is missing, IndexOf gives -1, the indexer throws, and the rest of
                // the method is skipped.
                _perfSummary[_perfSummary.IndexOf(_perfSummary.FirstOrDefault(ins => ins.summaryId == 21))].Value = callss.Count != 0 ? Math.Round(Math.Abs((decimal)(callsTotal * 100) / (decimal)callss.Count), 2).ToString() : "N/A";
                // Row 18 gets the status 3 average, or 0 when no status 3 calls matched.
                _perfSummary[_perfSummary.IndexOf(_perfSummary.FirstOrDefault(ins => ins.summaryId == 18))].Value = stratesy.ToString();
                // Row 15 is written as "nop/fop", for example "3/2". It is written only when a row
                // with summaryId 3 exists.
                if (_perfSummary.Where(ins => ins.summaryId == 3).FirstOrDefault() != null)
                    _perfSummary.Where(ins => ins.summaryId == 15).FirstOrDefault().Value = nopCount.ToString() + "/" + fopCount.ToString();
                // The filter caption is assembled from the two selection names. Trade type
                // Intraday and asset NSE give "TradeType:Intraday   And  Exchange:NSE ". With both
                // set to All it is empty.
                _filterstring = SelectedTradeType.TradeType == "All" ? "" : "TradeType:" + SelectedTradeType.TradeType + " ";
                _filterstring += (SelectedTradeType.TradeType != "All" && SelectedAsset.AssetName != "All") ? "  And  " : "";
                this.Filterstring += SelectedAsset.AssetName == "All" ? "" : "Exchange:" + SelectedAsset.AssetName + " ";
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnApplicationError(this, ex.ToString());
            }
        }
        #endregion

        #region SetPerfSummary
        /// <summary>
        /// Euclid's algorithm by repeated remainder. For (12, 8): 12 % 8 is 4, then 8 % 4 is 0, so
        /// 4 is returned. When the second value is 0 or negative, the first value is returned as it
        /// is, so (5, 0) gives 5.
        /// </summary>
        private static int FindGcdOfTwoNumbers(int firstMiss, int secondMiss)
        {
            while (secondMiss > 0)
            {
                int diffValue = firstMiss % secondMiss;
                if (diffValue == 0)
                {
                    return secondMiss;
                }
                firstMiss = secondMiss;
                secondMiss = diffValue;
            }
            return firstMiss;
        }

        /// <summary>
        /// Marks every summary row N/A. The load methods call this before EqtyIntradaySeg so that
        /// rows the recomputation does not reach show N/A instead of values from the previous load.
        /// </summary>
        private void SetPerfSummary()
        {
            try
            {
                foreach (IgPerCallSmmry igCallSummry in _perfSummary)
                {
                    igCallSummry.Value = "N/A";
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnApplicationError(this, ex.ToString());
            }
        }
        #endregion
        #region SelectedCall
        /// <summary>
        /// The parameterless overload only shows the panel. It does not validate dates or request
        /// data.
        /// </summary>
        public void ShowData()
        {
            this.IsShow = true;
        }

        #endregion
        #region LoadCalls
        /// <summary>
        /// BeginInvoke queues the reload on the UI thread and returns at once, so the collection
        /// work happens on the dispatcher and the data is not loaded yet when this method returns.
        /// </summary>
        public void LoadCalls()
        {
            try
            {
                Utility.WPFParent.Dispatcher.BeginInvoke(new Action(this.ShowCallPerformData));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnApplicationError(this, ex.ToString());
            }
        }

        public void LoadXltCalls()
        {
            try
            {
                Utility.WPFParent.Dispatcher.BeginInvoke(new Action(this.ShowXltCallPerformData));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnApplicationError(this, ex.ToString());
            }
        }

        /// <summary>
        /// The order matters: the new list is in place before the summary is reset and the
        /// subscription is sent, and EqtyIntradaySeg runs last so it counts the new calls. There is
        /// no catch here, so an exception goes to the dispatcher.
        /// </summary>
        private void ShowCallPerformData()
        {
            _igniteCallPers.Clear();
            // Assigning through the property raises IgniteCallPers change notice, so bindings
            // switch to the new collection instance.
            this.IgniteCallPers = new ObservableCollection<IgniteCallPerformanceVM>(IgniteBusinessObjects.IgcBusinessObjects.GetIgniteCallPerformanceCalls());
            this.SetPerfSummary();
            if (_igniteCallPers != null && _igniteCallPers.Count > 0)
            {
                IgniteBusinessObjects.IgcBusinessObjects.SendIgniteCallPerformanceSubscription(_igniteCallPers);
            }
            this.EqtyIntradaySeg();
            this.IsShow = true;
            if (_currentDate == this.FromDate && _todaysDate == this.ToDate)
                this.IsShow = true;
            // InitBy is trimmed, so a null value throws here. The column is shown only when
            // at least one call has a non-blank initiator.
            if (_igniteCallPers.Count > 0 && _igniteCallPers.FirstOrDefault(call => call.InitBy.Trim() != "") != null)
            {
                this.IsInitByVis = true;
                return;
            }
            this.IsInitByVis = false;
        }

        /// <summary>
        /// This works like ShowCallPerformData, but it uses the XLT list. The initiator column is
        /// always shown.
        /// </summary>
        private void ShowXltCallPerformData()
        {
            _igniteCallPers.Clear();
            this.IgniteCallPers = new ObservableCollection<IgniteCallPerformanceVM>(IgniteBusinessObjects.IgcBusinessObjects.GetXltCallPerformanceCalls());
            this.SetPerfSummary();
            if (_igniteCallPers != null && _igniteCallPers.Count > 0)
            {
                IgniteBusinessObjects.IgcBusinessObjects.SendIgniteCallPerformanceSubscription(_igniteCallPers);
            }
            this.EqtyIntradaySeg();
            this.IsShow = true;
            if (_currentDate == this.FromDate && _todaysDate == this.ToDate)
                this.IsShow = true;
            this.IsInitByVis = true;
        }
        #endregion
        #region SelectedIgniteCallPerf
        /// <summary>
        /// The call chosen in the grid. ShowChart reads it.
        /// </summary>
        public IgniteCallPerformanceVM SelectedIgniteCallPerf
        {
            get { return _selectedIgniteCallPers; }
            set { NotifyPropertyChanged("SelectedIgniteCallPerf", ref _selectedIgniteCallPers, value); }
        }
        #endregion
        #region ShowChart
        /// <summary>
        /// Raises OnInvokeGraph only when the exchange name and the scrip code are both non-empty
        /// and a handler is attached. A null exchange name throws on Length, and the catch logs it.
        /// </summary>
        private void ShowExchangeProductChart(string exchangeName, string scripCode)
        {
            try
            {
                if (exchangeName.Length > 0)
                {
                    if (scripCode != null && scripCode.Length > 0 && OnInvokeGraph != null)
                    {
                        OnInvokeGraph(exchangeName, scripCode);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnApplicationError(MethodBase.GetCurrentMethod(), ex);
            }
        }
        /// <summary>
        /// Passes the selected call's upper-cased exchange and its scrip code as text to the chart
        /// request. With no selection, the dereference throws and the catch logs it.
        /// </summary>
        public void ShowChart(object obj)
        {
            try
            {
                string strexch = this._selectedIgniteCallPers.Exchange.ToUpper();
                string exchange = strexch;
                string strScripCode = this._selectedIgniteCallPers.ScripCode.ToString();
                this.ShowExchangeProductChart(exchange, strScripCode);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnApplicationError(this, ex.ToString());
            }
        }
        #endregion
        #region EventHandler
        public event OnInvokeGraphHandler OnInvokeGraph;

        public event IgniteOrderPlaceAgrs OnIgniteOrderPlace;

        /// <summary>
        /// Raised by ShowData with the query string and the transaction code picked from ModuleID.
        /// </summary>
        public event IgniteCallPerformAgrs OnIgniteCallPerformance;

        /// <summary>
        /// Raised by the SaveReport command with the command parameter.
        /// </summary>
        public event OnIgniteSaveReportAgrs OnIgniteSaveReport;
        #endregion

        #region Commands
        public RelayCommand ShowCommand
        {
            get
            {
                return this._show;
            }
            set
            {
                this._show = value;
            }
        }

        public RelayCommand PlaceOrder
        {
            get
            {
                return this._placeOrder;
            }
            set
            {
                this._placeOrder = value;
            }
        }

        public RelayCommand SaveReport
        {
            get
            {
                return this._saveReport;
            }
            set
            {
                this._saveReport = value;
            }
        }
        #endregion
    }
}
