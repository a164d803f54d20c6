/*
 * Taskbar-style notification window that shows strategy calls one at a time through a default
 * collection view, sorted newest CreatedOn first, over an observable collection. AddUpdateCall
 * inserts a call, or replaces one with the same ProductId, on the main window's dispatcher. If
 * CanOpenPopCall accepts the call, AddUpdateCall then makes it current. The Prev and Next buttons
 * move through the view and keep their enabled states in step with the current position, and every
 * move raises a change for VisibileExit. Clicks on the chart, settings and popup body raise events
 * that carry the current call, or data built from it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using WPFTaskBar_Library;
using System.Linq;
using Utility = Pelralix.TradeTiger.Global.Utility;

namespace Pelralix.TradeTiger.StrategyRepository.Views
{
    /// <summary>
    /// Interaction logic for StrategyPopup.xaml
    /// </summary>
    public partial class StrategyPopup : WPFTaskBarNotifier
    {
        /// <summary>
        /// Sorted view over _popupCollection; its CurrentItem is the call on screen and drives
        /// every button handler and VisibileExit.
        /// </summary>
        private ICollectionView _strategyPopupcv;
        /// <summary>
        /// Backing store of calls; AddUpdateCall replaces the first entry with the same ProductId
        /// rather than adding a second one.
        /// </summary>
        private ObservableCollection<StrategyCall> _popupCollection;
        /// <summary>
        /// Written by VisibileExit's getter on each read, holding the call that was current at that
        /// moment.
        /// </summary>
        private StrategyCall strategyCalls;


        
        /// <summary>
        /// Raised by Showchart_MouseDown with the current call, which is null when the view has
        /// none.
        /// </summary>
        public delegate void OnShowChart(StrategyCall strategyCall);
        public event OnShowChart OnShowChartHandler;

        public delegate void OnShowOrderWindow(OrderInfo orderInfo);
        public event OnShowOrderWindow OnShowOrderWindowHandler;

        /// <summary>
        /// Raised by a body click when IsNewOrderControl is set, with the order and tick returned
        /// by InitilizeOrderInfoNew.
        /// </summary>
        public delegate void OnShowOrderWindowNew(IOrder orderInfo,Tick tick);
        public event OnShowOrderWindowNew OnShowOrderWindowHandlerNew;

        /// <summary>
        /// Raised by the settings button with the current call's ProductId, or null when there is
        /// no current call, and displayTab 1.
        /// </summary>
        public delegate void OnShowSettings(object productId, short displayTab);
        public event OnShowSettings OnShowSettingsHandler;

        public StrategyPopup(IList<StrategyCall> lst)
        {
            try
            {
                InitializeComponent();
                DataContext = this;

                // Copies the given items into a new collection, so later changes to lst are not
                // seen here.
                _popupCollection = new ObservableCollection<StrategyCall>(lst);
                _strategyPopupcv = CollectionViewSource.GetDefaultView(_popupCollection);
                // The sort applies only to the view; _popupCollection keeps insertion order, so
                // its indexes differ from CurrentPosition.
                _strategyPopupcv.SortDescriptions.Add(new SortDescription("CreatedOn", ListSortDirection.Descending));
                // Selects the newest call. With an empty list there is no current item and
                // CurrentPosition is -1, which disables Next but leaves Prev enabled.
                var i = _strategyPopupcv.MoveCurrentToFirst();
                NotifyExitVisibility();

                // Button states are set on the window's own dispatcher thread; from another
                // thread, Invoke blocks until they are set.
                if (Dispatcher.CheckAccess() == true)
                {
                    btnPrev.IsEnabled = _strategyPopupcv.CurrentPosition == 0 ? false : true;
                    // Example: with 3 calls at position 0, Prev is disabled and Next is enabled,
                    // since 0 is not 3 - 1.
                    btnNaxt.IsEnabled = _strategyPopupcv.CurrentPosition == _strategyPopupcv.OfType<StrategyCall>().Count() - 1 ? false : true;
                }
                else
                {
                    Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                    {
                        btnPrev.IsEnabled = _strategyPopupcv.CurrentPosition == 0 ? false : true;
                        btnNaxt.IsEnabled = _strategyPopupcv.CurrentPosition == _strategyPopupcv.OfType<StrategyCall>().Count() - 1 ? false : true;
                    }));
                }
            }
            catch (Exception ex)
            {
                // A failure during setup is logged, and the window stays as far as setup got.
                Syslog.Write(GeneralEvents.Reference, this, ex);
            }

        }
        /// <summary>
        /// Read-only access to the sorted view; with DataContext set to this window, bindings can
        /// reach it by this name.
        /// </summary>
        public ICollectionView StrategyPopupcv
        {
            get { return _strategyPopupcv; }
        }

        /// <summary>
        /// Set by PopupDistributor with the popup's place, width and opacity when it builds the
        /// popup; nothing here reads it.
        /// </summary>
        public bool AllRefresh { get; set; }

        public bool AddUpdateCall(StrategyCall item)
        {
            try
            {
                // The lookup runs on the calling thread, before the dispatcher hop, against the
                // collection as it stands at that moment.
                var st = _popupCollection.FirstOrDefault(o => o.ProductId == item.ProductId);
                // The change goes through the main window's dispatcher because a collection behind
                // a WPF view must change on the UI thread. Invoke waits, so the view is already
                // updated when the checks below run.
                Utility.WPFParent.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal
                    , (new Action(() =>
                    {
                        if (st == null)
                            _popupCollection.Add(item);
                        else
                            _popupCollection[_popupCollection.IndexOf(st)] = item;
                        // Refresh re-applies the CreatedOn sort after the insert or replace.
                        _strategyPopupcv.Refresh();
                    })));

                // A call that CanOpenPopCall rejects stays stored, but the method returns false
                // without moving the current item, so the popup keeps showing what it showed
                // before.
                if (!CanOpenPopCall(item)) return false;


                // Moves the current item to the call just stored, so the latest update is what the
                // popup shows.
                var i = _strategyPopupcv.MoveCurrentTo(_popupCollection.FirstOrDefault(o => o == item));
                NotifyExitVisibility();

                if (Dispatcher.CheckAccess() == true)
                {
                    btnPrev.IsEnabled = _strategyPopupcv.CurrentPosition == 0 ? false : true;
                    // Example: with 4 calls and the new one sorted to position 3, Prev is enabled
                    // and Next is disabled, since 3 equals 4 - 1.
                    btnNaxt.IsEnabled = _strategyPopupcv.CurrentPosition == _strategyPopupcv.OfType<StrategyCall>().Count() - 1 ? false : true;
                }
                else
                {
                    Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                    {
                        btnPrev.IsEnabled = _strategyPopupcv.CurrentPosition == 0 ? false : true;
                        btnNaxt.IsEnabled = _strategyPopupcv.CurrentPosition == _strategyPopupcv.OfType<StrategyCall>().Count() - 1 ? false : true;
                    }));
                }



                // True means the call was stored and made current; false covers both a rejection
                // and a logged exception.
                return true;
            }
            catch (Exception ex)
            {
                Syslog.Write(GeneralEvents.Reference, this, ex);
                return false;
            }
        }

        public bool CanOpenPopCall(StrategyCall item)
        {
            try
            {
                // A null item falls back to the current call. If there is none either, reading
                // SubCategory throws and the catch returns false.
                if (item == null)
                    item = _strategyPopupcv.CurrentItem as StrategyCall;

                // For the three index sub-categories, compared ignoring case, the call is rejected
                // unless Derivatives.IsHideInUI returns true; any other SubCategory goes on to the
                // next check.
                string subCatg = item.SubCategory;
                if (subCatg != null)
                {
                    if (subCatg.EqualsIgnoreCase("Index"))
                    {
                        if (!Constants.SegmentType.Derivatives.IsHideInUI())
                            return false;
                    }
                    else if (subCatg.EqualsIgnoreCase("Index Future"))
                    {
                        if (!Constants.SegmentType.Derivatives.IsHideInUI())
                            return false;
                    }
                    else if (subCatg.EqualsIgnoreCase("Index Option"))
                    {
                        if (!Constants.SegmentType.Derivatives.IsHideInUI())
                            return false;
                    }

                }


                // A known SubCallCategory returns at once, and the result is true only when its
                // scheme's IsHideInUI returns true.
                subCatg = item.SubCallCategory;
                if (subCatg != null)
                {
                    // The table is rebuilt on each call and matches keys case-sensitively, unlike
                    // the SubCategory checks above. Add throws if two CallCategory constants share
                    // a value, and the catch then returns false.
                    Dictionary<string, int> subcatList = new Dictionary<string, int>(10);
                    subcatList.Add(Constants.CallCategory.POSSIBLEENTRY, 0);
                    subcatList.Add(Constants.CallCategory.TREND, 1);
                    subcatList.Add(Constants.CallCategory.PROFITSNAPSHOT, 2);
                    subcatList.Add(Constants.CallCategory.SL_MOVE, 3);
                    subcatList.Add(Constants.CallCategory.STOPLOSSSNAPSHOT, 4);
                    subcatList.Add(Constants.CallCategory.TARGETCOMPLETE, 5);
                    subcatList.Add(Constants.CallCategory.TARGETPARTIAL, 6);
                    subcatList.Add(Constants.CallCategory.TARGETACHIVED, 7);
                    subcatList.Add(Constants.CallCategory.RECOMMEND_ENTRY, 8);
                    subcatList.Add(Constants.CallCategory.PROFIT, 9);

                    int i;
                    // Example: a SubCallCategory equal to CallCategory.SL_MOVE maps to 3, so
                    // Scheme.DynamicSL decides the result.
                    if (subcatList.TryGetValue(subCatg, out i))
                        switch (i)
                        {
                            case 0:
                            case 1:
                                if (!Constants.Scheme.Dynamic.IsHideInUI())
                                    return false;
                                return true;
                            case 2:
                            case 3:
                                if (!Constants.Scheme.DynamicSL.IsHideInUI())
                                    return false;
                                return true;
                            case 4:
                            case 5:
                            case 6:
                            case 7:
                                if (!Constants.Scheme.StopLoss.IsHideInUI())
                                    return false;
                                return true;
                            case 8:
                            case 9:
                                if (!Constants.Scheme.RecommendedEntry.IsHideInUI())
                                    return false;
                                return true;
                        }
                }
                
                //unknown cate
                Syslog.Write(GeneralEvents.Reference, this, $"Can not pop unknown category found in {item.StrategyCode}:{item.SubCallCategory}");

                // A null or unlisted SubCallCategory is logged above and still accepted.
                return true;
            }
            catch (Exception ex)
            {
                Syslog.Write(GeneralEvents.Reference, this, ex);
                // Any failure rejects the call.
                return false;
            }
        }


        private void btnChart_MouseDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void btnPrev_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                var i = _strategyPopupcv.MoveCurrentToPrevious();
                NotifyExitVisibility();

                // Next is enabled without a check because a step back from a valid position always
                // leaves a later item.
                btnPrev.IsEnabled = _strategyPopupcv.CurrentPosition == 0 ? false : true;
                btnNaxt.IsEnabled = true;
            }
            catch (Exception ex)
            {
                Syslog.Write(GeneralEvents.Reference, this, ex);
            }

        }

        private void btnNaxt_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                var i = _strategyPopupcv.MoveCurrentToNext();
                NotifyExitVisibility();
                // Prev is enabled without a check because a step forward from a valid position
                // always leaves an earlier item.
                btnPrev.IsEnabled = true;
                // Example: with 5 calls, moving to position 4 disables Next.
                btnNaxt.IsEnabled = _strategyPopupcv.CurrentPosition == _strategyPopupcv.OfType<StrategyCall>().Count() - 1 ? false : true;
            }
            catch (Exception ex)
            {
                Syslog.Write(GeneralEvents.Reference, this, ex);
            }
        }

        private void btnClose_MouseDown(object sender, MouseButtonEventArgs e)
        {
            IsCloseCall();
            // Marking the event handled stops it from bubbling to MouseDown handlers on parent
            // elements.
            e.Handled = true;
        }

        /// <summary>
        /// The close button's action: the popup is hidden at once, as the other call popups close
        /// (ForceHidden); its calls stay for the next AddUpdateCall.
        /// </summary>
        private void IsCloseCall()
        {
            ForceHidden();
        }

        /// <summary>
        /// Exit shows only for a call with StatusID above 2 and PublishBy above 0; nothing is shown
        /// when there is no current call.
        /// </summary>
        public System.Windows.Visibility VisibileExit
        {
            get
            {
                // Reading this property also overwrites the strategyCalls field as a side effect.
                strategyCalls = _strategyPopupcv.CurrentItem as StrategyCall;
                if (strategyCalls == null) return System.Windows.Visibility.Collapsed;
                else if (strategyCalls.StatusID > 2 && strategyCalls.PublishBy > 0)
                    return System.Windows.Visibility.Visible;
                else return System.Windows.Visibility.Collapsed;
            }
        }

        private void Showchart_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Subscribers receive the current call as it is, which is null when the view is empty.
            if (OnShowChartHandler != null)
                OnShowChartHandler(_strategyPopupcv.CurrentItem as StrategyCall);
            // Stops the click from bubbling on to MouseDown handlers on parent elements.
            e.Handled = true;
        }

        private void WPFTaskBarNotifier_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // This local hides the strategyCalls field of the same name.
                StrategyCall strategyCalls = _strategyPopupcv.CurrentItem as StrategyCall;
                // Only the new order control path is handled; without IsNewOrderControl a click
                // does nothing.
                if (Constants.IsNewOrderControl)
                {
                    if (OnShowOrderWindowHandlerNew != null && strategyCalls != null)
                    {
                        var orderTick = StrategyMasterDatas.Reference.InitilizeOrderInfoNew(strategyCalls);
                        // A null result from InitilizeOrderInfoNew means no order window is
                        // requested.
                        if (orderTick != null) OnShowOrderWindowHandlerNew(orderTick.Item1, orderTick.Item2);
                    }
                }
            }
            catch (Exception ex)
            {
                Syslog.Write(GeneralEvents.Reference, this, ex);
            }
        }

        /// <summary>
        /// Each navigation path calls this after the current item moves, so bindings on
        /// VisibileExit run its getter again.
        /// </summary>
        private void NotifyExitVisibility()
        {
            OnPropertyChanged("VisibileExit");
        }

        private void btnSettings_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (OnShowSettingsHandler != null)
                OnShowSettingsHandler((_strategyPopupcv.CurrentItem as StrategyCall)?.ProductId, 1);
            // Stops the click from bubbling on to MouseDown handlers on parent elements.
            e.Handled = true; 
        }

        private void StackPanel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Swallows clicks on this panel so they stop bubbling to parent MouseDown handlers.
            e.Handled = true;
        }
    }
}
