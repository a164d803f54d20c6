/*
 * Keeps the call list and the performance summary in step with the business layer, and supplies
 * the filter choices for strategy, asset, call status and initiator, each headed by an "All"
 * entry. Calls enter through LoadCalls, driven by a business-layer event that passes a list of
 * call ids and an update flag; that list is merged into XltOptCalls by CallId. Another event
 * reloads the strategy and status lists on the UI dispatcher. Every filter setter raises
 * OnFilterChanged, and CalculationSummary counts the filtered calls into a fixed ten-row summary
 * whose rows are addressed by position.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.XltOption
{
    /// <summary>
    /// View model shared by the live call list and its performance subclass; several methods branch
    /// on whether this is an XltOptCallPerformanceVM.
    /// </summary>
    public class XltOptionVM : Notifier
    {

        /// <summary>
        /// Row picked in the grid; UpdateCall_fromContextmnu acts on it and does nothing while it
        /// is null.
        /// </summary>
        private XltOptCall _selectedCall;
        /// <summary>
        /// Master call collection keyed by CallId; writers lock on this instance, so replacing the
        /// whole collection would change the lock object.
        /// </summary>
        private ObservableCollection<XltOptCall> _XltOptCalls;
        private List<XltOptAssetType> _XltAsset;
        private ObservableCollection<XltOptionsCore> _XltStrategy;
        private ObservableCollection<XltOptionsCore> _XltCallStatus;
        private ObservableCollection<string> _XltInitiatedBy;

        private DateTime _fromDate;
        private DateTime _toDate;
        private List<XltOptPerCallSummary> _callSummary;
        private XltOptionsCore _selectedStrategy;
        private XltOptAssetType _selectedAsset;
        private XltOptionsCore _selectedCalStatus;

        private string _SelectedInitiatedBy;
        /// <summary>
        /// Mode tag compared against "CallList" and "CallPerformance" in XltOptCalls_Add; any other
        /// value, including the empty default, stops incoming calls from being added.
        /// </summary>
        public string windowtype = "";
        /// <summary>The call list's mode showing live calls, the key its opener passes (MainWindow.CreateXltOptCallWatchToolWindow's "XLT CALLS"; the other is "Performance Calls").</summary>
        public const string MODULE_TAB_HEADER = "XLT CALLS";
        /// <summary>
        /// Filter of the performance view; while it is non-null in "CallPerformance" mode, added
        /// calls are merged and the summary is recalculated.
        /// </summary>
        public XltOptPerfFileter activeFilter;

        /// <summary>
        /// isActiveCoreData is passed straight to the core-data lookup, so the subclass can ask for
        /// inactive entries as well. OnFilterChanged has no subscribers yet, so the setter calls
        /// made here raise nothing.
        /// </summary>
        public XltOptionVM(bool? isActiveCoreData)
        {
            this.ToDate = Constants.ExchangeTime;
            this.FromDate = Constants.ExchangeTime;
            this.XltOptCalls = new ObservableCollection<XltOptCall>();
            this.XltStrategy =
                new ObservableCollection<XltOptionsCore>(XltOptBusinessObjects.Reference.GetXltOptCoreData(XltOptCoreType.Strategy, isActiveCoreData));
            // Id 0 is the "All" entry, and Act_FilterCall treats a selected Id of 0 as matching
            // any strategy.
            this.XltStrategy.Insert(0, new XltOptionsCore { Id = 0, Name = "All", TypeId = XltOptCoreType.Strategy, IsActive = true });

            this.SelectedStrategyType = this.XltStrategy[0];

            this.XltAsset = new List<XltOptAssetType>();
            this.XltAsset.AddRange(XltOptBusinessObjects.Reference.GetXltOptAssetName());
            // AssetID 0 works as "All" in the same way in Act_FilterCall.
            this.XltAsset.Insert(0, new XltOptAssetType { AssetID = 0, AssetName = "All" });
            this.SelectedAsset = this.XltAsset[0];
            this.XltCallStatus =
                new ObservableCollection<XltOptionsCore>(XltOptBusinessObjects.Reference.GetXltOptCoreData(XltOptCoreType.Status, isActiveCoreData));
            this.XltCallStatus.Insert(0, new XltOptionsCore { Id = 0, Name = "All", TypeId = XltOptCoreType.Status, IsActive = true });
            this.SelectedCallStatus = this.XltCallStatus[0];

            this.XltOptPerCallSummary = new List<XltOptPerCallSummary>();
            // Builds the ten summary rows before any call arrives, so CalculationSummary can
            // always index rows 0 to 9.
            this.InitXltOptPerCallFieldView();
            // The completion event is bound to OnAddRemoveCoreTypes and the add/remove event to
            // OnCallWatchCompleted; DeinitializeEvents removes exactly these pairings.
            XltOptBusinessObjects.OnCallWatchCompleted += OnAddRemoveCoreTypes;
            XltOptBusinessObjects.OnAddRemoveCoreTypes += OnCallWatchCompleted;
        }

        public XltOptCall SelectedCall
        {
            get { return _selectedCall; }

            set { NotifyPropertyChanged("SelectedCall", ref _selectedCall, value); }
        }

        public ObservableCollection<XltOptCall> XltOptCalls
        {
            get { return _XltOptCalls; }
            set { NotifyPropertyChanged("XltOptCalls", ref _XltOptCalls, value); }
        }

        public List<XltOptAssetType> XltAsset
        {
            get { return _XltAsset; }
            // Plain setter without change notification, so a bound list won't see a replaced
            // instance.
            set { _XltAsset = value; }
        }

        public ObservableCollection<XltOptionsCore> XltStrategy
        {
            get { return _XltStrategy; }
            // Raises the notification under the name "XltStrategyType", not the property's own
            // name.
            set { NotifyPropertyChanged("XltStrategyType", ref _XltStrategy, value); }
        }

        public ObservableCollection<XltOptionsCore> XltCallStatus
        {
            get { return _XltCallStatus; }
            set { NotifyPropertyChanged("XltCallStatus", ref _XltCallStatus, value); }
        }

        public ObservableCollection<string> InitiatedBy
        {
            get { return _XltInitiatedBy; }
            set { NotifyPropertyChanged("InitiatedBy", ref _XltInitiatedBy, value); }
        }
        public DateTime FromDate
        {
            get { return _fromDate; }
            set
            {
                // Any date change raises OnFilterChanged at once, even before the pair has been
                // checked with ValidateFromAndToDate.
                _fromDate = value;
                if (OnFilterChanged != null)
                {
                    OnFilterChanged();
                }
            }
        }

        public DateTime ToDate
        {
            get { return _toDate; }
            set
            {
                _toDate = value;
                if (OnFilterChanged != null)
                {
                    OnFilterChanged();
                }
            }
        }

        public List<XltOptPerCallSummary> XltOptPerCallSummary
        {
            get { return _callSummary; }
            set { _callSummary = value; }
        }

        /// <summary>
        /// Forwards the id list and flag to LoadCalls; the sequence number is ignored.
        /// </summary>
        void OnAddRemoveCoreTypes(List<long> lstCoreTypes, int updateFlag, int _SeqNo)
        {
            LoadCalls(lstCoreTypes, updateFlag);
        }

        void OnCallWatchCompleted(ObservableCollection<XltOptionsCore> arg)
        {
            // Asks for all core data (null) in the performance view and only active entries (true)
            // otherwise, matching what the constructor was given.
            bool? isActiveCoreData = this is XltOptCallPerformanceVM ? null : (bool?)true;

            // Posted asynchronously to the UI dispatcher because the bound collections must be
            // changed on the UI thread; the caller doesn't wait for the rebuild.
            Utility.WPFParent.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(
                delegate
                {
                    // Empties the old collections before new instances replace them; the
                    // collections come straight from GetXltOptCoreData, and "All" is inserted into
                    // them.
                    this.XltStrategy.Clear();
                    this.XltCallStatus.Clear();
                    this.XltStrategy = XltOptBusinessObjects.Reference.GetXltOptCoreData(XltOptCoreType.Strategy, isActiveCoreData);
                    this.XltStrategy.Insert(0, new XltOptionsCore { Id = 0, Name = "All", TypeId = XltOptCoreType.Strategy, IsActive = true });
                    // Selecting index 0 resets each filter to "All" after a reload and raises
                    // OnFilterChanged.
                    this.SelectedStrategyType = this.XltStrategy[0];

                    this.XltCallStatus = XltOptBusinessObjects.Reference.GetXltOptCoreData(XltOptCoreType.Status, isActiveCoreData);
                    this.XltCallStatus.Insert(0, new XltOptionsCore { Id = 0, Name = "All", TypeId = XltOptCoreType.Status, IsActive = true });
                    this.SelectedCallStatus = this.XltCallStatus[0];
                }));
        }

        // Fills the initiated-by filter from the distinct calls
        internal void LoadInitiatedBy()
        {
            try
            {
                // Distinct is what makes each initiator appear once. "All" is
                // inserted at index 0 and selected, which clears the initiator filter.
                IEnumerable<string> initiators = this.XltOptCalls.Select(x => x.InitiatedBy).Distinct();
                this.InitiatedBy = new ObservableCollection<string>(initiators);
                this.InitiatedBy.Insert(0, "All");
                this.SelectedInitiatedBy = this.InitiatedBy[0];
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Publish("XltOptionsVM.LoadInitiatedBy", ex);
            }
        }

        // From and to date selection validation
        internal bool ValidateFromAndToDate()
        {
            try
            {
                if (FromDate.Date > ToDate.Date)
                {
                    var faltemsg =
                        CustomMessageBox.CustomMessageBox.Show(
                            "Selected from date should not be before",
                            "IGNITE", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    return true;
                }
                // The exchange clock, not the local clock, sets the latest day allowed.
                if (FromDate.Date > Constants.ExchangeTime.Date)
                {
                    var faltemsg =
                        CustomMessageBox.CustomMessageBox.Show(
                            "Selected from date should not be after",
                            "IGNITE", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    return true;
                }
                if (ToDate.Date > Constants.ExchangeTime.Date)
                {
                    var faltemsg =
                        CustomMessageBox.CustomMessageBox.Show(
                            "Selected from to be should not be before",
                            "IGNITE", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    return true;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Publish("XltOptionsVM.ValidateFromAndToDate()", ex);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Row order is the contract: CalculationSummary writes Value by list index, and each
        /// DescriptionId equals its index. A second call would append ten more rows, so it runs
        /// only from the constructor.
        /// </summary>
        internal void InitXltOptPerCallFieldView()
        {
            // Locks the list object itself; that only guards against code that locks the same
            // instance.
            lock (this.XltOptPerCallSummary)
            {
                this.XltOptPerCallSummary.Add(new XltOptPerCallSummary { Description = "No. of Calls", Value = "0", DescriptionId = 0 });
                this.XltOptPerCallSummary.Add(new XltOptPerCallSummary { Description = "Total Targets", Value = "0", DescriptionId = 1 });
                this.XltOptPerCallSummary.Add(new XltOptPerCallSummary { Description = "Target Achieved %", Value = "0", DescriptionId = 2 });
                this.XltOptPerCallSummary.Add(new XltOptPerCallSummary { Description = "Total Pt achieved", Value = "0", DescriptionId = 3 });


                this.XltOptPerCallSummary.Add(new XltOptPerCallSummary { Description = "In Watch", Value = "0", DescriptionId = 4 });
                this.XltOptPerCallSummary.Add(new XltOptPerCallSummary { Description = "Running calls", Value = "0", DescriptionId = 5 });
                this.XltOptPerCallSummary.Add(new XltOptPerCallSummary { Description = "Closed for profit", Value = "0", DescriptionId = 6 });
                this.XltOptPerCallSummary.Add(new XltOptPerCallSummary { Description = "Closed for loss", Value = "0", DescriptionId = 7 });
                this.XltOptPerCallSummary.Add(new XltOptPerCallSummary { Description = "Closed for no entry", Value = "0", DescriptionId = 8 });
                this.XltOptPerCallSummary.Add(new XltOptPerCallSummary { Description = "Closed for breakeven", Value = "0", DescriptionId = 9 });
            }
        }

        // Calculations the summary for the calls
        public void CalculationSummary()
        {
            try
            {
                List<XltOptCall> calls = this.XltOptCalls.Where(Act_FilterCall).ToList();

                var groupedCallsByCallStatusId =
                    calls.GroupBy(u => u.CallStatusID).Select(cs => new
                        {
                            CallStatusId = cs.Key,
                            NumOfCalls = cs.Count(),
                            AvgCallAccuracy = Math.Round(cs.Average(s => s.CallAccuracy * 100), 2),
                        });

                int totalcalls = 0;

                // Clears every row to "0" first, so a status with no calls in this pass doesn't
                // keep an old count.
                foreach (var tempXltOptPerCallSummary in this.XltOptPerCallSummary)
                {
                    tempXltOptPerCallSummary.Value = "0";
                }

                this.XltOptPerCallSummary[0].Value = calls.Count.ToString();

                foreach (var each in groupedCallsByCallStatusId)
                {
                    int _id = -1;

                    // Example: 10 filtered calls, 3 with status id 1 and 2 with status id 5 give
                    // totalcalls 5.
                    if (each.CallStatusId != 1 && each.CallStatusId != 5)
                        totalcalls += each.NumOfCalls;

                    // Statuses not listed leave _id at -1, so they count toward row 0 and possibly
                    // row 1 but fill no row of their own.
                    switch (each.CallStatusId)
                    {
                        case (byte)CallStatuses.Pending_Ideas:
                            _id = 4;
                            break;
                        case (byte)CallStatuses.Open_Ideas:
                            _id = 3;
                            break;
                        case (byte)CallStatuses.Closed_for_Profit:
                            _id = 5;
                            break;
                        case (byte)CallStatuses.Closed_for_Loss:
                            _id = 6;
                            break;
                        case (byte)CallStatuses.Closed_for_No_entry:
                            _id = 8;
                            break;
                        case (byte)CallStatuses.Closed_for_Break_even:
                            _id = 7;
                            break;
                    }

                    if (_id > -1)
                    {
                        this.XltOptPerCallSummary[_id].Value = each.NumOfCalls.ToString();
                    }
                }

                this.XltOptPerCallSummary[1].Value = totalcalls.ToString();

                // Guarded against zero so an empty filter gives "0" rather than dividing by zero;
                // with 5 of 10 calls counted the ratio is 0.5, which is multiplied by 100 before
                // the percent format is applied.
                this.XltOptPerCallSummary[2].Value = calls.Count != 0 ? ((float)(totalcalls / (float)calls.Count) * 100).ToString("0.00 %") : "0";

                // Rows 5 and 6 always hold digit strings at this point, because they were reset to
                // "0" or set from a count, so Convert.ToDecimal accepts them.
                this.XltOptPerCallSummary[9].Value = Convert.ToDecimal(this.XltOptPerCallSummary[5].Value) + ":" + Convert.ToDecimal(this.XltOptPerCallSummary[6].Value);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Publish("XltOptionsVM.CalculationSummary", ex);
            }
        }

        // Load the calls based on the given list of call id
        public void LoadCalls(List<long> lstCallId, int updateFlag)
        {
            try
            {
                switch (updateFlag)
                {
                    case 0: // refresh  
                        List<XltOptCall> lstXltOptCall = XltOptCalls_Refresh();
                        break;
                    case 1: // Add
                        List<XltOptCall> lstAddCall = XltOptCalls_Add(lstCallId);
                        break;
                    case 2: // Remove
                        // Takes the lock per id, not for the whole loop; ids that aren't loaded
                        // are skipped quietly.
                        for (int i = 0; i < lstCallId.Count; i++)
                        {
                            lock (XltOptCalls)
                            {
                                XltOptCall movingCall = this.XltOptCalls.FirstOrDefault(x => x.CallId == lstCallId[i]);
                                if (movingCall != null)
                                    this.XltOptCalls.Remove(movingCall);
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Publish("XltOptionsVM.LoadAllCalls", ex);
            }
        }

        // Refresh Calls
        List<XltOptCall> XltOptCalls_Refresh()
        {
            List<XltOptCall> lstXltOptCall = null;
            try
            {
                lstXltOptCall = XltOptBusinessObjects.Reference.GetXltCalls();

                for (int i = 0; i < lstXltOptCall.Count; i++)
                {
                    lock (this.XltOptCalls)
                    {
                        XltOptCall oldCall = this.XltOptCalls.FirstOrDefault(x => x.CallId == lstXltOptCall[i].CallId);
                        if (oldCall != null)
                        {
                            // Writing through the indexer keeps the row at the same position, so
                            // the grid sees a replace rather than a remove and add.
                            this.XltOptCalls[this.XltOptCalls.IndexOf(oldCall)] = lstXltOptCall[i];
                        }
                        else
                            this.XltOptCalls.Add(lstXltOptCall[i]);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Publish("XltOptionsVM.LoadAllCalls", ex);
            }
            return lstXltOptCall;
        }

        // Add Calls
        List<XltOptCall> XltOptCalls_Add(List<long> lstCallId)
        {
            List<XltOptCall> lstOperation = new List<XltOptCall>();
            try
            {
                foreach (long callId in lstCallId)
                {
                    XltOptCall movingCall = XltOptBusinessObjects.Reference.GetCallbyID(callId);
                    lstOperation.Add(movingCall);

                    object locker = Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(
                    () =>
                    {
                        try
                        {
                            lock (this.XltOptCalls)
                            {
                                XltOptCall oldCall = this.XltOptCalls.FirstOrDefault(x => x.CallId == callId);
                                // Calls are merged only in "CallList" mode, or in
                                // "CallPerformance" mode while a filter is active, which
                                // DeinitializeEvents ends by clearing both fields.
                                if (this.windowtype == "CallList" || (this.activeFilter != null && this.windowtype == "CallPerformance"))
                                {
                                    if (oldCall == null)
                                        this.XltOptCalls.Add(movingCall);
                                    else
                                        this.XltOptCalls[this.XltOptCalls.IndexOf(oldCall)] = movingCall;

                                    if (this.activeFilter != null && this.windowtype == "CallPerformance")
                                    {
                                        // Runs once for each added id, so a batch of n ids
                                        // recalculates the summary n times.
                                        this.CalculationSummary();
                                        IEnumerable<string> initiators = this.XltOptCalls.Select(x => x.InitiatedBy).Distinct();
                                        this.InitiatedBy = new ObservableCollection<string>(initiators);
                                        this.InitiatedBy.Insert(0, "All");
                                        // Keeps the user's initiator from the active filter
                                        // instead of resetting to "All" as LoadInitiatedBy does.
                                        this.SelectedInitiatedBy = this.activeFilter.InitiatedBy;
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Errors inside the dispatched merge are caught here, so the loop goes
                            // on with the next id.
                            GeneralEvents.Reference.Publish(Environment.StackTrace, ex);
                        }
                    }));
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Publish("XltOptionsVM.XltOptCalls_Add", ex);
                return null;
            }
            return lstOperation;
        }

        // To update the selected call
        public void UpdateCall_fromContextmnu()
        {
            try
            {
                if (SelectedCall != null)
                {
                    XltOptCall selectedCall = XltOptBusinessObjects.Reference.GetCallbyID(SelectedCall.CallId);
                    XltOptBusinessObjects.Reference.RaiseUpdateCallWatch(selectedCall, Constants.TradeRequestTranCode.IgniteLiveUpdated);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Publish("XltOptionsVM.UpdateCall_fromContextmnu", ex);
            }
        }

        #region Filter Event

        /// <summary>
        /// Detaches the two handlers in the same crossed pairing the constructor used. For the
        /// performance view it then runs UpdatePerformanceCalls and clears the filter and mode,
        /// which stops later add events from changing this list.
        /// </summary>
        internal void DeinitializeEvents()
        {
            try
            {
                XltOptBusinessObjects.OnCallWatchCompleted -= OnAddRemoveCoreTypes;
                XltOptBusinessObjects.OnAddRemoveCoreTypes -= OnCallWatchCompleted;

                if (this is XltOptCallPerformanceVM)
                {
                    ((XltOptCallPerformanceVM) this).UpdatePerformanceCalls();
                    this.activeFilter = null;
                    this.windowtype = "";
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Publish("XltOptionsVM.CallListVM", ex);
            }
        }
        public delegate void OnFilterChangedHanlder();
        public event OnFilterChangedHanlder OnFilterChanged;

        public XltOptionsCore SelectedStrategyType
        {
            get { return _selectedStrategy; }
            set
            {
                // OnFilterChanged is raised on every set, whether or not the value changed, so one
                // reload of the lists can raise it several times.
                NotifyPropertyChanged("SelectedStrategyType", ref _selectedStrategy, value);

                if (OnFilterChanged != null)
                    OnFilterChanged();

            }
        }

        public XltOptAssetType SelectedAsset
        {
            get { return _selectedAsset; }
            set
            {
                NotifyPropertyChanged("SelectedAsset", ref _selectedAsset, value);
                if (OnFilterChanged != null)
                {
                    OnFilterChanged();
                }

            }
        }

        public XltOptionsCore SelectedCallStatus
        {
            get { return _selectedCalStatus; }
            set
            {
                NotifyPropertyChanged("SelectedCallStatus", ref _selectedCalStatus, value);
                if (OnFilterChanged != null)
                {
                    OnFilterChanged();
                }

            }
        }

        public string SelectedInitiatedBy
        {
            get { return _SelectedInitiatedBy; }
            set
            {
                NotifyPropertyChanged("SelectedInitiatedBy", ref _SelectedInitiatedBy, value);
                if (OnFilterChanged != null)
                {
                    OnFilterChanged();
                }

            }
        }

        /// <summary>
        /// Applies the asset, strategy, initiator and date tests in turn; AssetID 0, strategy Id 0
        /// and "All" match any call. Call status isn't tested here.
        /// </summary>
        bool Act_FilterCall(XltOptCall xltCall)
        {
            if (xltCall.AssetID == this.SelectedAsset.AssetID || this.SelectedAsset.AssetID == 0)
            {
                if (xltCall.StrategyID == this.SelectedStrategyType.Id || this.SelectedStrategyType.Id == 0)
                {
                    if (xltCall.InitiatedBy == this.SelectedInitiatedBy || this.SelectedInitiatedBy == "All")
                    {
                        // Full timestamps are compared here, unlike the date-only check in
                        // ValidateFromAndToDate, so the time of day of FromDate and ToDate decides
                        // which calls at the edges pass.
                        if (xltCall.InitDateTime >= this.FromDate)
                        {
                            return xltCall.InitDateTime <= this.ToDate;
                        }
                    }
                }
            }
            return false;
        }
        #endregion
    }

}
