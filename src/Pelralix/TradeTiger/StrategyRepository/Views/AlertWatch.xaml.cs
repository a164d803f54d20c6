/*
 * Shows strategy calls in two grids, with subscribed calls on TabItem1 (gcAlertWatch) and acted
 * calls on TabItem2 (gcOpenPositions), each narrowed by its own set of multi-select combo boxes.
 * ReloadDatas fills the filter sources and both bound collections from StrategyMasterDatas, and
 * btnShow_Click rebuilds the visible tab's collection whenever a filter changes. Live add, update
 * and delete notifications registered with GeneralEvents in the constructor are queued onto the
 * dispatcher and merged into the current collections using the same filters. Clicks on the grids
 * raise this control's events for graphs, history, order icons and order windows, or open a chart
 * through GeneralEvents. The live handlers and filters read _AlertWatchCallsClass,
 * _ActedStrategyCallsClass, _MasExchanges and _MasActedSegments, which stay null until
 * ReloadDatas' queued work has run, so that reload has to happen before notifications and filter
 * changes are processed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.OrderServices;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Bars;
using System.ComponentModel;
using System.Collections.ObjectModel;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using System.Threading;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace Pelralix.TradeTiger.StrategyRepository.Views
{
    /// <summary>
    /// Interaction logic for AlertWatch.xaml
    /// </summary>
    public partial class AlertWatch : UserControl, INotifyPropertyChanged
    {
        #region  Global variables

        /// <summary>
        /// Product Id to identify the module
        /// </summary>
        public readonly int ProductID;
        /// <summary>
        /// Reference to Alert Watch
        /// </summary>
        public static AlertWatch References;
        #endregion

        #region Events

        /// <summary>
        /// Backing delegates for the custom event accessors below. Each method that raises an event
        /// reads the field directly and checks for null first, because the field is null when
        /// nobody is subscribed.
        /// </summary>
        private OnHistoryDownloadHandler _OnHistoryDownloadHandler;
        private OnInvokeGraphHandler _OnInvokeGraphHandler;
        private OnOrderIconClickedHandler _OnOrderIconClickedHandler;
        private OnStrategyCallRefreshArgs _OnStrategyCallRefreshArgs;

        /// <summary>
        /// Distinct segment codes behind the two segment filters: _MasExchanges feeds cmbChkSegment
        /// for subscribed calls and _MasActedSegments feeds cmbChkSegmentAlert for acted calls.
        /// ReloadDatas rebuilds them, and the live handlers add new codes to them.
        /// </summary>
        ObservableCollection<string> _MasExchanges;
        ObservableCollection<string> _MasActedSegments;

        private OnShowOrderWindow _OnShowOrderWindowHandler;
        private OnShowOrderWindowNew _OnShowOrderWindowHandlerNew;
        private OnCMPrequestHandler _OnCMPrequestHandler;

        /// <summary>
        /// Raised to download the history of an expanded call
        /// </summary>
        public event OnHistoryDownloadHandler OnHistoryDownload
        {
            // Lock-free subscribe. It reads the current delegate, combines the new handler into a
            // fresh delegate, and CompareExchange stores the result only if the field still holds
            // the value that was read. If another thread changed the field in between, the
            // returned value differs from _prevHandler, and the loop retries with that newer
            // value. Concurrent subscriptions therefore never overwrite each other. Every accessor
            // in this region follows the same pattern.
            add
            {
                OnHistoryDownloadHandler _prevHandler;
                var _curHandler = _OnHistoryDownloadHandler;
                do
                {
                    _prevHandler = _curHandler;
                    var _newHandler = (OnHistoryDownloadHandler)Delegate.Combine(_prevHandler, value);
                    _curHandler = System.Threading.Interlocked.CompareExchange(ref _OnHistoryDownloadHandler, _newHandler, _prevHandler);
                } while (_curHandler != _prevHandler);
            }
            // Lock-free unsubscribe using the same retry loop with Delegate.Remove. Removing a
            // handler that is not in the list leaves it unchanged. Removing the last handler
            // leaves null, so the null checks at the raise sites skip the call.
            remove
            {
                OnHistoryDownloadHandler _prevHandler;
                var _curHandler = _OnHistoryDownloadHandler;
                do
                {
                    _prevHandler = _curHandler;
                        var _newHandler = (OnHistoryDownloadHandler)Delegate.Remove(_prevHandler, value);
                    _curHandler = System.Threading.Interlocked.CompareExchange(ref _OnHistoryDownloadHandler, _newHandler, _prevHandler);
                } while (_curHandler != _prevHandler);
            }
        }

        /// <summary>
        /// Raised through RaiseInvokeGraph when a row of gcAlertWatch is double-clicked, carrying
        /// that row's StrategyCall.
        /// </summary>
        public event OnInvokeGraphHandler OnInvokeGraph
        {
            add
            {
                OnInvokeGraphHandler _prevHandler;
                var _curHandler = _OnInvokeGraphHandler;
                do
                {
                    _prevHandler = _curHandler;
                    var _newHandler = (OnInvokeGraphHandler)Delegate.Combine(_prevHandler, value);
                    _curHandler = System.Threading.Interlocked.CompareExchange(ref _OnInvokeGraphHandler, _newHandler, _prevHandler);
                } while (_curHandler != _prevHandler);
            }
            remove
            {
                OnInvokeGraphHandler _prevHandler;
                var _curHandler = _OnInvokeGraphHandler;
                do
                {
                    _prevHandler = _curHandler;
                        var _newHandler = (OnInvokeGraphHandler)Delegate.Remove(_prevHandler, value);
                    _curHandler = System.Threading.Interlocked.CompareExchange(ref _OnInvokeGraphHandler, _newHandler, _prevHandler);
                } while (_curHandler != _prevHandler);
            }
        }

        /// <summary>
        /// Raised by Border_MouseUp with the OrderTrackID of the current row on whichever tab is
        /// selected.
        /// </summary>
        public event OnOrderIconClickedHandler OnOrderIconClicked
        {
            add
            {
                OnOrderIconClickedHandler _prevHandler;
                var _curHandler = _OnOrderIconClickedHandler;
                do
                {
                    _prevHandler = _curHandler;
                    var _newHandler = (OnOrderIconClickedHandler)Delegate.Combine(_prevHandler, value);
                    _curHandler = System.Threading.Interlocked.CompareExchange(ref _OnOrderIconClickedHandler, _newHandler, _prevHandler);
                } while (_curHandler != _prevHandler);
            }
            remove
            {
                OnOrderIconClickedHandler _prevHandler;
                var _curHandler = _OnOrderIconClickedHandler;
                do
                {
                    _prevHandler = _curHandler;
                    var _newHandler = (OnOrderIconClickedHandler)Delegate.Remove(_prevHandler, value);
                    _curHandler = System.Threading.Interlocked.CompareExchange(ref _OnOrderIconClickedHandler, _newHandler, _prevHandler);
                } while (_curHandler != _prevHandler);
            }
        }

        /// <summary>
        /// Raised with no arguments at the end of ReloadDatas' queued work, after both grids and
        /// both segment filters have been rebuilt.
        /// </summary>
        public event OnStrategyCallRefreshArgs OnStrategyCallRefresh
        {
            add
            {
                OnStrategyCallRefreshArgs _prevHandler;
                var _curHandler = _OnStrategyCallRefreshArgs;
                do
                {
                    _prevHandler = _curHandler;
                    var _newHandler = (OnStrategyCallRefreshArgs)Delegate.Combine(_prevHandler, value);
                    _curHandler = System.Threading.Interlocked.CompareExchange(ref _OnStrategyCallRefreshArgs, _newHandler, _prevHandler);
                } while (_curHandler != _prevHandler);
            }
            remove
            {
                OnStrategyCallRefreshArgs _prevHandler;
                var _curHandler = _OnStrategyCallRefreshArgs;
                do
                {
                    _prevHandler = _curHandler;
                        var _newHandler = (OnStrategyCallRefreshArgs)Delegate.Remove(_prevHandler, value);
                    _curHandler = System.Threading.Interlocked.CompareExchange(ref _OnStrategyCallRefreshArgs, _newHandler, _prevHandler);
                } while (_curHandler != _prevHandler);
            }
        }


        public event OnShowOrderWindow OnShowOrderWindowHandler
        {
            add
            {
                OnShowOrderWindow _prevHandler;
                var _curHandler = _OnShowOrderWindowHandler;
                do
                {
                    _prevHandler = _curHandler;
                    var _newHandler = (OnShowOrderWindow)Delegate.Combine(_prevHandler, value);
                    _curHandler = System.Threading.Interlocked.CompareExchange(ref _OnShowOrderWindowHandler, _newHandler, _prevHandler);
                } while (_curHandler != _prevHandler);
            }
            remove
            {
                OnShowOrderWindow _prevHandler;
                var _curHandler = _OnShowOrderWindowHandler;
                do
                {
                    _prevHandler = _curHandler;
                    var _newHandler = (OnShowOrderWindow)Delegate.Remove(_prevHandler, value);
                    _curHandler = System.Threading.Interlocked.CompareExchange(ref _OnShowOrderWindowHandler, _newHandler, _prevHandler);
                } while (_curHandler != _prevHandler);
            }
        }

        /// <summary>
        /// Raised by PlaceOrder and by a click on the NewItemRowHandle column. It carries the order
        /// and tick pair that StrategyMasterDatas builds from the chosen call.
        /// </summary>
        public event OnShowOrderWindowNew OnShowOrderWindowHandlerNew
        {
            add
            {
                OnShowOrderWindowNew _prevHandler;
                var _curHandler = _OnShowOrderWindowHandlerNew;
                do
                {
                    _prevHandler = _curHandler;
                    var _newHandler = (OnShowOrderWindowNew)Delegate.Combine(_prevHandler, value);
                    _curHandler = System.Threading.Interlocked.CompareExchange(ref _OnShowOrderWindowHandlerNew, _newHandler, _prevHandler);
                } while (_curHandler != _prevHandler);
            }
            remove
            {
                OnShowOrderWindowNew _prevHandler;
                var _curHandler = _OnShowOrderWindowHandlerNew;
                do
                {
                    _prevHandler = _curHandler;
                        var _newHandler = (OnShowOrderWindowNew)Delegate.Remove(_prevHandler, value);
                    _curHandler = System.Threading.Interlocked.CompareExchange(ref _OnShowOrderWindowHandlerNew, _newHandler, _prevHandler);
                } while (_curHandler != _prevHandler);
            }
        }

        /// <summary>
        /// Raised from ReloadDatas with true and a list of the freshly loaded acted calls.
        /// </summary>
        public event OnCMPrequestHandler OnCMPrequest
        {
            add
            {
                OnCMPrequestHandler _prevHandler;
                var _curHandler = _OnCMPrequestHandler;
                do
                {
                    _prevHandler = _curHandler;
                    var _newHandler = (OnCMPrequestHandler)Delegate.Combine(_prevHandler, value);
                    _curHandler = System.Threading.Interlocked.CompareExchange(ref _OnCMPrequestHandler, _newHandler, _prevHandler);
                } while (_curHandler != _prevHandler);
            }
            remove
            {
                OnCMPrequestHandler _prevHandler;
                var _curHandler = _OnCMPrequestHandler;
                do
                {
                    _prevHandler = _curHandler;
                    var _newHandler = (OnCMPrequestHandler)Delegate.Remove(_prevHandler, value);
                    _curHandler = System.Threading.Interlocked.CompareExchange(ref _OnCMPrequestHandler, _newHandler, _prevHandler);
                } while (_curHandler != _prevHandler);
            }
        }

        #endregion
        /// <summary>
        /// Backing value for SubscribedCallsCount. btnShow_Click sets it to the number of
        /// subscribed calls before filtering, while ReloadDatas sets it to the number left after
        /// its filter.
        /// </summary>
        int m_subscribedCallsCount = 0;
        public int SubscribedCallsCount
        {
            get { return m_subscribedCallsCount; }
            set
            {
                m_subscribedCallsCount = value;
                // Raises PropertyChanged so bindings to SubscribedCallsCount refresh. With no
                // listeners, the assignment is simply stored.
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("SubscribedCallsCount"));
            }
        }

        /// <summary>
        /// Alert Watch Constructor with ModuleID
        /// </summary>
        /// <param name="productID"></param>
        public AlertWatch(int productID): this()
        {
            // The chained this() has already run InitializeComponent, so the named controls exist
            // here. The registrations below route subscribed-call and acted-call notifications to
            // the two handlers in this class, and also register this control for order-executed
            // notifications and TabItem1 for graph invocation.
            ProductID = productID;
            GeneralEvents.AddSubscribedStrategyCall(OnSubscribedStrategyCallAddUpdate);
            GeneralEvents.AddActedStrategyCallAddRemoved(OnActedStrategyCallAddRemoved);
            GeneralEvents.AddOrderExecuted(this, true);
            GeneralEvents.AddInvokeGraph(TabItem1, true);

            // Walks the two filter panels. Only their direct ComboBoxEdit children are wired;
            // editors nested deeper inside a panel are not reached by this loop.
            for (int i = 0; i < 2; i++ )
            {
                Panel _FilterPanel = i == 0 ? WrapPanel1 : WrapPanel2;

                foreach (var item in _FilterPanel.Children)
                {
                    if (item is ComboBoxEdit)
                    {
                        ComboBoxEdit _ComboBoxEdit = (ComboBoxEdit)item;

                        // Every filter starts fully selected, so no call is hidden until the user
                        // unchecks something.
                        _ComboBoxEdit.SelectAllItems();

                        // Any change to a filter re-runs btnShow_Click through
                        // cmbEdit_SelectedIndexChanged. The popup-closed handler refills a filter
                        // that the user has left empty.
                        _ComboBoxEdit.SelectedIndexChanged += new System.Windows.RoutedEventHandler(cmbEdit_SelectedIndexChanged);
                        _ComboBoxEdit.CustomDisplayText += new CustomDisplayTextEventHandler(editor_CustomDisplayText);
                        _ComboBoxEdit.PopupClosed += new ClosePopupEventHandler(cmbEdit_PopupClosed);
                    }
                }
            }

            // The static field points at the most recently constructed instance created with a
            // product id.
            References = this;

            GeneralMethods.LoadTooltip(this, gcAlertWatch, null);
            GeneralMethods.LoadTooltip(this, gcOpenPositions, null);
        }

        #region readonly variables

        /// <summary>
        /// The collections currently bound to the two grids. btnShow_Click and ReloadDatas replace
        /// them wholesale, while the live handlers add, insert and remove items in place, so the
        /// grid updates through collection-change notifications.
        /// </summary>
        private ObservableCollection<StrategyCall> _AlertWatchCallsClass = null;
        private ObservableCollection<StrategyCall> _ActedStrategyCallsClass = null;
        #endregion

        /// <summary>
        /// Builds only the XAML tree. It registers no notifications and leaves ProductID at 0.
        /// </summary>
        public AlertWatch()
        {
            InitializeComponent();
        }

        /// <summary>
        /// When a popup closes with nothing checked, every item is checked again, so a filter is
        /// never left empty once the user closes it.
        /// </summary>
        private void cmbEdit_PopupClosed(object sender, ClosePopupEventArgs e)
        {
            if ((sender as ComboBoxEdit).SelectedItems.Count == 0)
                (sender as ComboBoxEdit).SelectAllItems();
        }

        /// <summary>
        /// Exceptions thrown by subscribers are passed to ReportException with this method's name
        /// instead of escaping into the mouse handler.
        /// </summary>
        private void RaiseInvokeGraph(StrategyCall objStrategyCall)
        {
            try
            {
                if (_OnInvokeGraphHandler != null)
                    _OnInvokeGraphHandler(objStrategyCall);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ReportException(Utility.GetCurrentMethodName(), ex);
            }
        }

        /// <summary>
        /// Hits that do not land on a data row (a negative row handle) and clicks with no current
        /// item are ignored. The graph event is raised first, then a chart is opened for the
        /// trimmed Symbol and Seq. Holding Ctrl passes true as the third argument.
        /// gcAlertWatch_MouseDown also opens the chart on every left press.
        /// </summary>
        private void gcAlertWatch_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            string observer = String.Empty;
            try
            {
                GridControl _grid = sender as GridControl;
                TableViewHitInfo info = ((TableView)_grid.View).CalcHitInfo(e.OriginalSource as DependencyObject);
                if (info.RowHandle < 0)
                    return;
                if (_grid.CurrentItem == null)
                    return;
                StrategyCall objstratCall = _grid.CurrentItem as StrategyCall;

                RaiseInvokeGraph(objstratCall);

                observer = objstratCall.Symbol.Trim();

                GeneralEvents.Reference.OpenChart(observer, objstratCall.Seq.ToString(), Keyboard.Modifiers == ModifierKeys.Control, Constants.TTModules.ModuleCMS);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseMessageEventWarning(this, ex.ToString());
            }
        }

        /// <summary>
        /// Handles acted-call notifications. The work touches the combo boxes and the bound
        /// collection, so it is wrapped in a delegate and queued on this control's dispatcher, and
        /// the caller returns without waiting. The ProductID check is applied only inside ADD and
        /// UPDATE. DELETE removes by OrderTrackID whatever the product.
        /// </summary>
        private void OnActedStrategyCallAddRemoved(Constants.eCRUD eCRUD, StrategyCall strategyCall)
        {
            ThreadStart _Method = delegate
            {
                switch (eCRUD)
                {
                    case Constants.eCRUD.ADD:
                    case Constants.eCRUD.UPDATE:
                        if (strategyCall.ProductId != ProductID) break;
                        // Calls are matched on OrderTrackID, so an update replaces the entry for
                        // the same order track rather than adding a second row.
                        var _TempCall = _ActedStrategyCallsClass.FirstOrDefault(x => x.OrderTrackID == strategyCall.OrderTrackID);
                        if (_TempCall == null)
                        {
                            try
                            {
                                // A new call is added only if it passes all five filters. The
                                // segment test also passes when every known segment is checked.
                                // For example, with known segments {A, B} both checked, the count
                                // is 2 == 2, so a call with the new segment C is still shown while
                                // the user has "everything" selected.
                                if (cmbChkStateAlert.SelectedItems.Any(obj => ((StrategyStatusMaster)obj).StatusID == strategyCall.StatusID) &&
                                    cmbChkExchangeAlert.SelectedItems.Any(obj => ((SubscribedStrategy)obj).SegmentID == strategyCall.SegmentID) &&
                                    cmbChkClassAlert.SelectedItems.Any(obj => ((Asset)obj).AssetID == GeneralMethods.Reference.GetAssetID(strategyCall.Exchange, strategyCall.SegmentCode)) &&
                                    cmbChkSrategyAlert.SelectedItems.Any(obj => (obj as TradeMaster).TradeID == strategyCall.ProductTick) &&
                                    (cmbChkSegmentAlert.SelectedItems.Contains(strategyCall.SegmentCode) || cmbChkSegmentAlert.SelectedItems.Count == _MasActedSegments.Count))
                                {
                                    _ActedStrategyCallsClass.Add(strategyCall);
                                }

                                // An unseen segment code joins the master list. Because
                                // cmbChkSegmentAlert's source is a view over this collection, the
                                // code appears as a new option.
                                if (!_MasActedSegments.Contains(strategyCall.SegmentCode))
                                {
                                    _MasActedSegments.Add(strategyCall.SegmentCode);
                                }

                                // If all segments were checked before this call, the selected
                                // count is now one less than the master count. For example, 2
                                // selected with 3 known means C is checked too, so "all selected"
                                // stays true. The handler is detached around the programmatic add
                                // so cmbEdit_SelectedIndexChanged, and its full btnShow_Click
                                // rebuild, does not run. A fresh delegate works for -= because
                                // delegates compare equal by target and method.
                                if (cmbChkSegmentAlert.SelectedItems.Count + 1 == _MasActedSegments.Count && !cmbChkSegmentAlert.SelectedItems.Contains(strategyCall.SegmentCode))
                                {
                                    cmbChkSegmentAlert.SelectedIndexChanged -= new System.Windows.RoutedEventHandler(cmbEdit_SelectedIndexChanged);
                                    cmbChkSegmentAlert.SelectedItems.Add(strategyCall.SegmentCode);
                                    cmbChkSegmentAlert.SelectedIndexChanged += new System.Windows.RoutedEventHandler(cmbEdit_SelectedIndexChanged);
                                }
                            }
                            catch (Exception ex)
                            {
                                GeneralEvents.Reference.RaiseMessageEventWarning(this, ex.ToString());
                            }
                        }
                        else
                        {
                            // For a call already in the list, only the status filter is checked
                            // again. If the new status is no longer selected, the existing entry
                            // is removed. Otherwise the incoming object is inserted at the
                            // existing entry's index.
                            Boolean IsExistsInMasterFilter = false;

                            foreach (StrategyStatusMaster StrategyStatusMasterObj in cmbChkStateAlert.SelectedItems)
                            {
                                if (StrategyStatusMasterObj.StatusID == strategyCall.StatusID)
                                {
                                    IsExistsInMasterFilter = true;
                                    break;
                                }
                            }
                            if (!IsExistsInMasterFilter)
                            {
                                _ActedStrategyCallsClass.Remove(_TempCall);
                            }
                            else
                                _ActedStrategyCallsClass.Insert(_ActedStrategyCallsClass.IndexOf(_TempCall), strategyCall);
                        }
                        break;
                    // DELETE removes the entry with the matching OrderTrackID and drops its
                    // segment code from the master list. When no entry matches, Remove receives
                    // null and simply returns false.
                    case Constants.eCRUD.DELETE:
                        _ActedStrategyCallsClass.Remove(_ActedStrategyCallsClass.FirstOrDefault(x => x.OrderTrackID == strategyCall.OrderTrackID));
                        _MasActedSegments.Remove(strategyCall.SegmentCode);
                        break;
                }
            };

            try
            {
                // This try covers only the queuing. Exceptions thrown while the delegate runs
                // later on the dispatcher are caught, if at all, only by the delegate's own inner
                // try.
                Dispatcher.BeginInvoke(DispatcherPriority.Normal, _Method);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseMessageEventWarning(this, ex.ToString());
            }
        }

        /// <summary>
        /// Handles subscribed-call notifications the same way as acted calls. The ProductID check
        /// runs before queuing, so calls for other products never reach the dispatcher. New calls
        /// must also pass an originator check.
        /// </summary>
        private void OnSubscribedStrategyCallAddUpdate(Constants.eCRUD eCRUD, StrategyCall strategyCall)
        {
            ThreadStart _Method = delegate
            {
                // Entries are matched on OrderTrackID to tell a new call from an update of one
                // already shown.
                var _TempCall = _AlertWatchCallsClass.FirstOrDefault(x => x.OrderTrackID == strategyCall.OrderTrackID);
                if (_TempCall == null)
                {
                    try
                    {
                        // Besides the five filters, a call is shown only if it is a DESK call
                        // while ShowDeskCalls is on, or a BRANCH call while ShowBranchCalls is on.
                        // Any other OrginatorCode never passes this test.
                        if (CMBStrategyStatus.SelectedItems.Any(obj => ((StrategyStatusMaster)obj).StatusID == strategyCall.StatusID) &&
                            cmbChkExchange.SelectedItems.Any(obj => ((SubscribedStrategy)obj).SegmentID == strategyCall.SegmentID) &&
                            cmbChkAssetClasses.SelectedItems.Any(obj => ((Asset)obj).AssetID == GeneralMethods.Reference.GetAssetID(strategyCall.Exchange, strategyCall.SegmentCode)) &&
                            cmbChkProducts.SelectedItems.Any(obj => (obj as TradeMaster).TradeID == strategyCall.ProductTick) &&
                            (cmbChkSegment.SelectedItems.Contains(strategyCall.SegmentCode) || cmbChkSegment.SelectedItems.Count == _MasExchanges.Count) &&
                            ((GeneralMethods.Reference.ATCSettings.ShowDeskCalls && strategyCall.OrginatorCode == "DESK") || (GeneralMethods.Reference.ATCSettings.ShowBranchCalls && strategyCall.OrginatorCode == "BRANCH")))
                        {
                            _AlertWatchCallsClass.Add(strategyCall);
                        }

                        // A new segment code is added to _MasExchanges, which makes it an option
                        // in cmbChkSegment through the sorted view built in ReloadDatas.
                        if (!_MasExchanges.Contains(strategyCall.SegmentCode))
                        {
                            _MasExchanges.Add(strategyCall.SegmentCode);
                        }

                        // Keeps cmbChkSegment fully checked when it was fully checked before this
                        // new code arrived. The handler is detached around the add so no rebuild
                        // or message box is triggered.
                        if (cmbChkSegment.SelectedItems.Count + 1 == _MasExchanges.Count && !cmbChkSegment.SelectedItems.Contains(strategyCall.SegmentCode))
                        {
                            cmbChkSegment.SelectedIndexChanged -= new System.Windows.RoutedEventHandler(cmbEdit_SelectedIndexChanged);
                            cmbChkSegment.SelectedItems.Add(strategyCall.SegmentCode);
                            cmbChkSegment.SelectedIndexChanged += new System.Windows.RoutedEventHandler(cmbEdit_SelectedIndexChanged);
                        }
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.RaiseMessageEventWarning(this, ex.ToString());
                    }
                }
                else
                {
                    // For an existing entry, only the status filter is checked again. A status the
                    // user has unchecked removes the row; otherwise the incoming call is inserted
                    // at the entry's position.
                    Boolean IsExistsInMasterFilter = false;

                    foreach (StrategyStatusMaster StrategyStatusMasterObj in CMBStrategyStatus.SelectedItems)
                    {
                        if (StrategyStatusMasterObj.StatusID == strategyCall.StatusID)
                        {
                            IsExistsInMasterFilter = true;
                            break;
                        }
                    }
                    if (!IsExistsInMasterFilter)
                    {
                        _AlertWatchCallsClass.Remove(_TempCall);
                    }
                    else
                        _AlertWatchCallsClass.Insert(_AlertWatchCallsClass.IndexOf(_TempCall), strategyCall);
                }
            };

            try
            {
                if (strategyCall.ProductId != ProductID) return;
                Dispatcher.BeginInvoke(DispatcherPriority.Normal, _Method);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseMessageEventWarning(this, ex.ToString());
            }
        }

        /// <summary>
        /// Runs whenever any filter's selection changes. When nothing is checked and the source has
        /// items, it shows a prompt built from the combo's Tag, for example "Please select at least
        /// one item to filter." when Tag is null. In every case it then re-filters the selected tab
        /// through btnShow_Click.
        /// </summary>
        private void cmbEdit_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                ComboBoxEdit lue = sender as ComboBoxEdit;
                if (lue != null)
                {
                    if (lue.SelectedItems.Count == 0 &&
                        ((string.Equals(lue.Name, "cmbChkProducts") && (lue.ItemsSource as Array).Length > 0) || (lue.ItemsSource as ListCollectionView).Count > 0))
                    {
                        Desk.ShowMessageBox(string.Concat("Please select at least one ", lue.Tag == null ? "item" : lue.Tag.ToString(), " to filter."), Desk.MessageBoxTitle);
                    }

                    // The sender and arguments are ignored by btnShow_Click, so passing null
                    // simply re-runs the filter for whichever tab is selected.
                    btnShow_Click(null, null);

                    // The segment filters use a collection view rather than an array as their
                    // source, so they stop here and keep their default display text.
                    if ((lue.ItemsSource as Array) == null)
                        return;

                    // For array sources: with none or all checked, the custom text handler is
                    // attached and EditValue is cleared, so editor_CustomDisplayText can show
                    // "Select All". With a subset checked, the handler is detached and EditValue
                    // is set to "All".
                    if (lue.SelectedItems.Count == 0 || lue.SelectedItems.Count == ((Array)lue.ItemsSource).Length)
                    {
                        lue.CustomDisplayText += new CustomDisplayTextEventHandler(editor_CustomDisplayText);
                        lue.EditValue = string.Empty;
                    }
                    else
                    {
                        lue.CustomDisplayText -= new CustomDisplayTextEventHandler(editor_CustomDisplayText);
                        lue.EditValue = "All";
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseMessageEventWarning(this, ex.ToString());
            }
        }

        /// <summary>
        /// Supplies the editor's text when every item is checked. The item count comes from the
        /// array length or from the view's Count. For example, with 3 products and all 3 checked,
        /// the first selected item's entry becomes "Select All", the others become blank, and
        /// Handled makes the editor use that text. With a subset checked, only EditValue is set to
        /// "All" and the default text stays.
        /// </summary>
        private void editor_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            try
            {
                ComboBoxEdit lue = sender as ComboBoxEdit;
                if (lue.ItemsSource == null || lue.SelectedItems.Count == 0)
                    return;

                var tradesCount = lue.ItemsSource is Array ? ((Array)lue.ItemsSource).Length : (lue.ItemsSource as ListCollectionView).Count;
                if (lue.SelectedItems.Count == tradesCount)
                {
                    if (lue.SelectedItems[0] == e.Value)
                    {
                        e.DisplayText = "Select All";
                        lue.EditValue = string.Empty;
                    }
                    else
                        e.DisplayText = string.Empty;
                    e.Handled = true;
                }
                else
                    lue.EditValue = "All";
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseMessageEventWarning(this, ex.ToString());
            }
        }

        /// <summary>
        /// Click for show/refresh button - This code filters the data's based on the AlertWatch Grid/Acted tabs
        /// </summary>
        private void btnShow_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (TabItem1.IsSelected)
                {
                    // The copy is counted before filtering, so SubscribedCallsCount reports every
                    // subscribed call for this product, not just the visible ones.
                    IEnumerable<StrategyCall> _TempStratCalls = new ObservableCollection<StrategyCall>(StrategyMasterDatas.Reference.GetStrategyData(ProductID));
                    SubscribedCallsCount = _TempStratCalls.Count();

                    // These Select projections are lazy. They are enumerated again inside each
                    // Contains call, and ToList below forces the whole filter to run now.
                    IEnumerable<int> Status = CMBStrategyStatus.SelectedItems.Select(obj => (obj as StrategyStatusMaster).StatusID);
                    IEnumerable<int> Segments = cmbChkExchange.SelectedItems.Select(obj => (obj as SubscribedStrategy).SegmentID);
                    IEnumerable<int> Assets = cmbChkAssetClasses.SelectedItems.Select(obj => (obj as Asset).AssetID);
                    IEnumerable<int> Products = cmbChkProducts.SelectedItems.Select(obj => (obj as TradeMaster).TradeID);

                    // Each dimension passes when its filter is empty or contains the call's value.
                    // The originator rule matches OnSubscribedStrategyCallAddUpdate, so a call
                    // that is neither DESK nor BRANCH is always dropped.
                    List<StrategyCall> filtered = _TempStratCalls.Where(cs => (CMBStrategyStatus.SelectedItems.Count == 0 || Status.Contains(cs.StatusID))
                        && (cmbChkExchange.SelectedItems.Count == 0 || Segments.Contains(cs.SegmentID))
                        && (cmbChkAssetClasses.SelectedItems.Count == 0 || Assets.Contains(GeneralMethods.Reference.GetAssetID(cs.Exchange, cs.SegmentCode)))
                        && (cmbChkProducts.SelectedItems.Count == 0 || Products.Contains(cs.ProductTick))
                        && (cmbChkSegment.SelectedItems.Count == 0 || cmbChkSegment.SelectedItems.Contains(cs.SegmentCode))
                        && ((GeneralMethods.Reference.ATCSettings.ShowDeskCalls && cs.OrginatorCode == "DESK") || (GeneralMethods.Reference.ATCSettings.ShowBranchCalls && cs.OrginatorCode == "BRANCH"))).ToList();
                    // A new collection replaces the bound one. The live handlers then modify this
                    // new instance.
                    _AlertWatchCallsClass = new ObservableCollection<StrategyCall>(filtered);
                    gcAlertWatch.ItemsSource = _AlertWatchCallsClass;
                }
                else if (TabItem2.IsSelected)
                {
                    // The acted tab uses the same pattern but has no originator rule. An empty
                    // segment filter lets every call through.
                    IEnumerable<StrategyCall> _TempStratCalls = new ObservableCollection<StrategyCall>(StrategyMasterDatas.Reference.GetActedStrategyCalls(ProductID));

                    IEnumerable<int> Status = cmbChkStateAlert.SelectedItems.Select(obj => (obj as StrategyStatusMaster).StatusID);
                    IEnumerable<int> Segments = cmbChkExchangeAlert.SelectedItems.Select(obj => (obj as SubscribedStrategy).SegmentID);
                    IEnumerable<int> Assets = cmbChkClassAlert.SelectedItems.Select(obj => (obj as Asset).AssetID);
                    IEnumerable<int> Products = cmbChkSrategyAlert.SelectedItems.Select(obj => (obj as TradeMaster).TradeID);

                    List<StrategyCall> filtered = _TempStratCalls.Where(cs => (cmbChkStateAlert.SelectedItems.Count == 0 || Status.Contains(cs.StatusID))
                        && (cmbChkExchangeAlert.SelectedItems.Count == 0 || Segments.Contains(cs.SegmentID))
                        && (cmbChkClassAlert.SelectedItems.Count == 0 || Assets.Contains(GeneralMethods.Reference.GetAssetID(cs.Exchange, cs.SegmentCode)))
                        && (cmbChkSrategyAlert.SelectedItems.Count == 0 || Products.Contains(cs.ProductTick))
                        && (cmbChkSegmentAlert.SelectedItems.Count != 0 ? cmbChkSegmentAlert.SelectedItems.Contains(cs.SegmentCode) : true)).ToList();
                    // Replacing the collection drops any in-place changes made by the live handler
                    // since the last rebuild.
                    _ActedStrategyCallsClass = new ObservableCollection<StrategyCall>(filtered);
                    gcOpenPositions.ItemsSource = _ActedStrategyCallsClass;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseMessageEventWarning(this, ex.ToString());
            }
        }

        /// <summary>
        /// With isComplete true, this also reloads the status, trade master and segment sources and
        /// reapplies row styling. With false, it refreshes only the subscribed-strategy source,
        /// both grids and both segment lists. All of it is queued on the dispatcher, so the caller
        /// returns before anything changes.
        /// </summary>
        public void ReloadDatas(bool isComplete)
        {
            ThreadStart _Method = delegate
            {
                if (isComplete)
                {
                    // One array is assigned to the matching combo on each tab, so both tabs offer
                    // the same items. Each combo keeps its own selection, and SelectAllItems
                    // checks everything in the new source.
                    cmbChkStateAlert.ItemsSource = CMBStrategyStatus.ItemsSource = StrategyMasterDatas.Reference.GetStrategyStatusues().ToArray();
                    cmbChkStateAlert.SelectAllItems();
                    CMBStrategyStatus.SelectAllItems();
                    cmbChkSrategyAlert.ItemsSource = cmbChkProducts.ItemsSource = StrategyMasterDatas.Reference.GetTradeMaster().ToArray();
                    cmbChkSrategyAlert.SelectAllItems();
                    cmbChkProducts.SelectAllItems();
                    cmbChkClassAlert.ItemsSource = cmbChkAssetClasses.ItemsSource = StrategyMasterDatas.Reference.GetSegment().ToArray();
                    cmbChkClassAlert.SelectAllItems();
                    cmbChkAssetClasses.SelectAllItems();
                }
                // The subscribed-strategy sources depend on ProductID and are reloaded on every
                // call, including partial reloads.
                cmbChkExchangeAlert.ItemsSource = cmbChkExchange.ItemsSource = StrategyMasterDatas.Reference.GetSubscribedStrategy(ProductID).ToArray();
                cmbChkExchangeAlert.SelectAllItems();
                cmbChkExchange.SelectAllItems();

                IEnumerable<StrategyCall> _TempStrategyCalls = new ObservableCollection<StrategyCall>(StrategyMasterDatas.Reference.GetStrategyData(ProductID));
                // The initial subscribed list is filtered by status, asset class, product and
                // originator. The exchange and segment filters are not applied here, since both
                // are reset to all-selected in this same pass.
                _AlertWatchCallsClass = new ObservableCollection<StrategyCall>(_TempStrategyCalls.Where(call => CMBStrategyStatus.SelectedItems.Any(obj => ((StrategyStatusMaster)obj).StatusID == call.StatusID) && cmbChkAssetClasses.SelectedItems.Any(obj => ((Asset)obj).AssetID == GeneralMethods.Reference.GetAssetID(call.Exchange, call.SegmentCode)) && cmbChkProducts.SelectedItems.Any(obj => (obj as TradeMaster).TradeID == call.ProductTick) && ((GeneralMethods.Reference.ATCSettings.ShowDeskCalls && call.OrginatorCode == "DESK") || (GeneralMethods.Reference.ATCSettings.ShowBranchCalls && call.OrginatorCode == "BRANCH"))).ToList());
                // The count here is taken after filtering, unlike in btnShow_Click.
                SubscribedCallsCount = _AlertWatchCallsClass.Count;
                gcAlertWatch.ItemsSource = _AlertWatchCallsClass;
                // Acted calls are loaded unfiltered, and the acted-tab filters apply only on the
                // next btnShow_Click.
                _ActedStrategyCallsClass = new ObservableCollection<StrategyCall>(StrategyMasterDatas.Reference.GetActedStrategyCalls(ProductID));
                gcOpenPositions.ItemsSource = _ActedStrategyCallsClass;
                // The handler receives a separate List, so later changes to the bound collection
                // do not alter what it was given.
                if (_OnCMPrequestHandler != null)
                    _OnCMPrequestHandler(true, _ActedStrategyCallsClass.ToList());

                //Initiliaze the Quick Filter for the AlertWatch
                _MasExchanges = new ObservableCollection<string>(StrategyMasterDatas.Reference.GetStrategyData(ProductID).Select(P => P.SegmentCode).Distinct());
                // The default view over the new collection sorts by the string itself, because an
                // empty property name sorts by the item. Since the view wraps the
                // ObservableCollection, codes added later by the live handlers appear in sorted
                // order. Each reload creates a new collection and therefore a new view, so the
                // sort is added only once per view.
                ICollectionView SubStragySource = CollectionViewSource.GetDefaultView(_MasExchanges);
                SubStragySource.SortDescriptions.Add(new System.ComponentModel.SortDescription("", System.ComponentModel.ListSortDirection.Ascending));
                // This source is a collection view, not an array, which is why
                // cmbEdit_SelectedIndexChanged returns before changing its display text.
                cmbChkSegment.ItemsSource = SubStragySource;
                cmbChkSegment.SelectAllItems();

                //Initiliaze the Quick Filter for the Open Positions Window
                _MasActedSegments = new ObservableCollection<string>(StrategyMasterDatas.Reference.GetActedStrategyCalls(ProductID).Select(P => P.SegmentCode).Distinct());
                ICollectionView SubStragyCodesSource = CollectionViewSource.GetDefaultView(_MasActedSegments);
                SubStragyCodesSource.SortDescriptions.Add(new System.ComponentModel.SortDescription("", System.ComponentModel.ListSortDirection.Ascending));
                cmbChkSegmentAlert.ItemsSource = SubStragyCodesSource;
                cmbChkSegmentAlert.SelectAllItems();

                // Subscribers are told only after both grids and both segment filters are in
                // place.
                if (_OnStrategyCallRefreshArgs != null)
                    _OnStrategyCallRefreshArgs();

                // Row styling is reapplied only on a complete reload.
                if (isComplete)
                    ApplySettings();
            };

            try
            {
                Dispatcher.BeginInvoke(DispatcherPriority.Normal, _Method);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseMessageEventWarning(this, ex.ToString());
            }
        }

        /// <summary>
        /// Reports the header text of the newly selected tab through ReportUAT. Switching tabs does
        /// not re-filter the grids.
        /// </summary>
        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            GeneralEvents.ReportUAT(new Global.UAT.UATATCWatchData { ReportType = ((TabItem)e.AddedItems[0]).Header.ToString() });
        }

        /// <summary>
        /// Applies the row text settings to the grid rows.
        /// </summary>
        /// <returns></returns>
        public bool ApplySettings()
        {
            // Styling applies only when a FontFamily is configured. Otherwise nothing changes, and
            // the method still returns true. It returns false only when an exception is caught.
            try
            {
                if (StrategyMasterDatas.Reference.StrategyDisplaySettings.FontFamily != null)
                {
                    #region Row Text Settings

                    // The new style is based on tblView's current RowStyle, so each call builds on
                    // the style left by the previous call.
                    Style alertWatchWindowsStyle = new Style(typeof(GridRowContent), tblView.RowStyle);

                    alertWatchWindowsStyle.Setters.Add(new Setter(TextElement.FontFamilyProperty, new FontFamily(StrategyMasterDatas.Reference.StrategyDisplaySettings.FontFamily)));
                    alertWatchWindowsStyle.Setters.Add(new Setter(TextElement.FontSizeProperty, (Double)StrategyMasterDatas.Reference.StrategyDisplaySettings.FontSize));
                    // Foreground and background colours are built from the alpha, red, green and
                    // blue bytes stored in StrategyDisplaySettings.
                    alertWatchWindowsStyle.Setters.Add(new Setter(TextElement.ForegroundProperty, new SolidColorBrush(Color.FromArgb(StrategyMasterDatas.Reference.StrategyDisplaySettings.ForegroundA, StrategyMasterDatas.Reference.StrategyDisplaySettings.ForegroundR, StrategyMasterDatas.Reference.StrategyDisplaySettings.ForegroundG, StrategyMasterDatas.Reference.StrategyDisplaySettings.ForegroundB))));
                    alertWatchWindowsStyle.Setters.Add(new Setter(Border.BackgroundProperty, new SolidColorBrush(Color.FromArgb(StrategyMasterDatas.Reference.StrategyDisplaySettings.BackgroundA, StrategyMasterDatas.Reference.StrategyDisplaySettings.BackgroundR, StrategyMasterDatas.Reference.StrategyDisplaySettings.BackgroundG, StrategyMasterDatas.Reference.StrategyDisplaySettings.BackgroundB))));

                    // Only the exact strings "Bold", "Italic" and "Regular" add setters. Any other
                    // value adds none, leaving weight and style to the base style.
                    if (StrategyMasterDatas.Reference.StrategyDisplaySettings.FontWeight == "Bold")
                    {
                        alertWatchWindowsStyle.Setters.Add(new Setter { Property = TextElement.FontWeightProperty, Value = FontWeights.Bold });
                    }

                    if (StrategyMasterDatas.Reference.StrategyDisplaySettings.FontStyle == "Italic")
                    {
                        alertWatchWindowsStyle.Setters.Add(new Setter { Property = TextElement.FontStyleProperty, Value = FontStyles.Italic });
                    }

                    if (StrategyMasterDatas.Reference.StrategyDisplaySettings.FontStyle == "Regular")
                    {
                        alertWatchWindowsStyle.Setters.Add(new Setter { Property = TextElement.FontStyleProperty, Value = FontStyles.Normal });
                        alertWatchWindowsStyle.Setters.Add(new Setter { Property = TextElement.FontWeightProperty, Value = FontWeights.Normal });
                    }
                    // The same style object is shared by both table views, so the two tabs always
                    // look alike.
                    tblView.RowStyle = alertWatchWindowsStyle;
                    tblViewSub.RowStyle = alertWatchWindowsStyle;
                    #endregion
                }
                return true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseMessageEventWarning(this, ex.ToString());
                return false;
            }
        }

        #region Methods

        /// <summary>
        /// Requests the history of the expanded call when its status changed
        /// </summary>
        private void gcAlertWatch_MasterRowExpanded(object sender, RowEventArgs e)
        {
            // History is requested when the call has no confirmation list yet, or when its current
            // StatusID differs from the status of the last entry in that list, meaning the cached
            // history is behind. Otherwise expanding the row requests nothing.
            StrategyCall _strategyCall = e.Row as StrategyCall;
            if (_strategyCall._OrderConfirmRef == null || _strategyCall.StatusID != _strategyCall._OrderConfirmRef[_strategyCall._OrderConfirmRef.Count - 1].StatusID)
                if (_OnHistoryDownloadHandler != null)
                _OnHistoryDownloadHandler((e.Row as StrategyCall).OrderTrackID);
        }
        #endregion

        /// <summary>
        /// Acts only when the first tab is selected, a handler is subscribed to
        /// OnShowOrderWindowHandlerNew, and a row is current. StrategyMasterDatas builds the order
        /// and tick from that call, and a null result shows no window. On the second tab, nothing
        /// happens.
        /// </summary>
        public void PlaceOrder(AdvOrderType advOrderType, BuySellType buySellType, ProductType productType, bool IsIgnite = false, bool isSAM = false)
        {
            try
            {
                Tuple<IOrder, Tick> _OrderTickInfo = null;
                
                if ( _OnShowOrderWindowHandlerNew != null && tabControl.SelectedIndex == 0)
                {
                    StrategyCall _strategyCall = gcAlertWatch.CurrentItem as StrategyCall;
                    if (_strategyCall == null)
                        return;
                    _OrderTickInfo = StrategyMasterDatas.Reference.InitilizeNewShortOrderInfo(_strategyCall, advOrderType, buySellType, productType, IsIgnite, isSAM);
                }

                if (_OrderTickInfo != null)
                    _OnShowOrderWindowHandlerNew(_OrderTickInfo.Item1, _OrderTickInfo.Item2);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseMessageEventWarning(this, ex.ToString());
            }
        }

        #region private events

        /// <summary>
        /// Sets display formats by column data type. The sender may be the GridControl or its
        /// TableView. A float, decimal or double shows grouped digits with two or three decimals,
        /// for example 1234567.891 as "1,234,567.891" and 12.5 as "12.50". A DateTime shows only
        /// the 24-hour time, for example "14:05:09".
        /// </summary>
        private void tblViewNew_Initialized(object sender, EventArgs e)
        {
            try
            {
                GridControl _Control = sender as GridControl;
                if (_Control == null)
                    _Control = (sender as TableView).Grid;
                foreach (GridColumn column in _Control.Columns)
                {
                    if ((column.ActualType == typeof(float) || column.ActualType == typeof(decimal) || column.ActualType == typeof(double)))
                    {
                        column.EditSettings = new TextEditSettings { DisplayFormat = "#,###,###,##0.00#", MaskType = MaskType.Numeric, MaskUseAsDisplayFormat = true };
                    }
                    else if (column.ActualType == typeof(DateTime))
                    {
                        column.EditSettings = new TextEditSettings { DisplayFormat = "HH:mm:ss", MaskType = MaskType.DateTime, MaskUseAsDisplayFormat = true };
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseMessageEventWarning(this, ex.ToString());
            }

        }

        /// <summary>
        /// Uses the current row of the visible tab and passes its OrderTrackID. Nothing happens
        /// when no one has subscribed.
        /// </summary>
        private void Border_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (_OnOrderIconClickedHandler != null)
            {
                StrategyCall _objStrategyCall = TabItem1.IsSelected ? gcAlertWatch.CurrentItem as StrategyCall : gcOpenPositions.CurrentItem as StrategyCall;
                _OnOrderIconClickedHandler(_objStrategyCall.OrderTrackID);
            }
        }

        private void chkCmbSegment_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// A left click inside a data row on the column whose FieldName is "NewItemRowHandle" opens
        /// the new order window. The row is taken from the hit-test handle, so it is the row under
        /// the pointer. Constants.IsNewOrderControl must be set and a handler subscribed, and a
        /// null result from InitilizeOrderInfoNew shows nothing.
        /// </summary>
        private void gridControl1_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                var info = tblView.CalcHitInfo(e.OriginalSource as DependencyObject);
                if (info.InRow && info.Column.FieldName == "NewItemRowHandle")
                {
                    StrategyCall _strategyCall = gcAlertWatch.GetRow(info.RowHandle) as StrategyCall;
                    if (_strategyCall == null)
                        return;
                    
                    if (Constants.IsNewOrderControl)
                    {
                        if (_OnShowOrderWindowHandlerNew != null)
                            {
                                Tuple<IOrder, Tick> _OrderTickInfo = StrategyMasterDatas.Reference.InitilizeOrderInfoNew(_strategyCall);
                                if (_OrderTickInfo != null)
                                    _OnShowOrderWindowHandlerNew(_OrderTickInfo.Item1, _OrderTickInfo.Item2);
                            }  
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseMessageEventWarning(this, ex.ToString());
            }
        }
        #endregion

        #region INotifyPropertyChanged Members
        /// <summary>
        /// Listened to by bindings on SubscribedCallsCount, whose setter raises it.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        /// <summary>
        /// A click on the PLRealized header does not sort that column. Handled suppresses the
        /// grid's own sort, and the click instead toggles SymbolDesc: ascending becomes descending,
        /// and none or descending becomes ascending. ClearSorting first ensures only that column
        /// sorts.
        /// </summary>
        private void tblView_ColumnHeaderClick(object sender, ColumnHeaderClickEventArgs e)
        {
            try
            {
                if (e.Column.FieldName == "PLRealized")
                {
                    e.Handled = true;
                    switch (gcAlertWatch.Columns["SymbolDesc"].SortOrder)
                    {
                        case DevExpress.Data.ColumnSortOrder.Ascending:
                            gcAlertWatch.ClearSorting();
                            gcAlertWatch.Columns["SymbolDesc"].SortOrder = DevExpress.Data.ColumnSortOrder.Descending;
                            break;
                        case DevExpress.Data.ColumnSortOrder.None:
                        case DevExpress.Data.ColumnSortOrder.Descending:
                        default:
                            gcAlertWatch.ClearSorting();
                            gcAlertWatch.Columns["SymbolDesc"].SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ReportException("AlertWatch.ColumnClick", ex);
            }
        }

        /// <summary>
        /// Any left press on a data row opens the chart for that row, like the double-click but
        /// without raising OnInvokeGraph. Hits outside data rows and presses with no current item
        /// are ignored.
        /// </summary>
        private void gcAlertWatch_MouseDown(object sender, MouseButtonEventArgs e)
        {
            string observer = String.Empty;
            try
            {
                if (e.ChangedButton == MouseButton.Left)
                {
                    GridControl _grid = sender as GridControl;
                    TableViewHitInfo info = ((TableView)_grid.View).CalcHitInfo(e.OriginalSource as DependencyObject);
                    if (info.RowHandle < 0)
                        return;
                    if (_grid.CurrentItem == null)
                        return;
                    StrategyCall objstratCall = _grid.CurrentItem as StrategyCall;

                    observer = objstratCall.Symbol.Trim();
                    GeneralEvents.Reference.OpenChart(observer, objstratCall.Seq.ToString(), Keyboard.Modifiers == ModifierKeys.Control, Constants.TTModules.ModuleCMS);
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseMessageEventWarning(this, ex.ToString());
            }
        }

        /// <summary>
        /// Exports the visible tab's grid to an .xls file. The Export folder is created under the
        /// current directory, which is also where the suggested file name points, for example
        /// "SubscribedCalls_05-03-2024" built from Constants.ExchangeTime. The dialog's initial
        /// directory comes from the application's startup path.
        /// </summary>
        private void mnuExportToExcel_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                System.IO.DirectoryInfo directoryInfo = new System.IO.DirectoryInfo(Environment.CurrentDirectory + @"/Export");
                if (!directoryInfo.Exists)
                {
                    directoryInfo.Create();
                }
                System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
                saveFileDialog.Filter = "XLS Document|*.xls";
                saveFileDialog.InitialDirectory = System.Windows.Forms.Application.StartupPath + @"/Export";
                saveFileDialog.FileName = String.Concat(Environment.CurrentDirectory, @"/Export/SubscribedCalls_", Constants.ExchangeTime.ToString("dd-MM-yyyy"));
                saveFileDialog.DefaultExt = "xls";
                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // Both views switch off AutoWidth and best-fit their columns so the file gets
                    // content-sized columns. AutoWidth is switched back on after the export.
                    tblView.AutoWidth = false;
                    tblView.BestFitColumns();
                    tblViewSub.AutoWidth = false;
                    tblViewSub.BestFitColumns();

                    // Only the selected tab is exported, and both tabs show the same success
                    // message.
                    if (TabItem1.IsSelected)
                    {
                        tblView.ExportToXls(saveFileDialog.FileName,
                                    new DevExpress.XtraPrinting.XlsExportOptions { ShowGridLines = true });
                        CustomMessageBox.CustomMessageBox.MessageBoxResult _MessageBoxResult = Desk.ShowMessageBox("Alert Watch File Exported Successfully!", Desk.MessageBoxTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                    }
                    else if (TabItem2.IsSelected)
                    {
                        tblViewSub.ExportToXls(saveFileDialog.FileName,
                                        new DevExpress.XtraPrinting.XlsExportOptions { ShowGridLines = true });
                        CustomMessageBox.CustomMessageBox.MessageBoxResult _MessageBoxResult = Desk.ShowMessageBox("Alert Watch File Exported Successfully!", Desk.MessageBoxTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                    }
                    tblView.AutoWidth = true;
                    tblViewSub.AutoWidth = true;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseMessageEventWarning(this, "ExportToExcel: " + ex.ToString());
            }
        }
    }
}
