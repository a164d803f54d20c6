/*
 * Holds the hit list rows shown on the update screen and exposes them through a filtered view that
 * shows only rows whose TradeID equals the selected tab index plus one. LoadHLUpdateData picks one
 * of four paths by flag: a full reload from the hit list store, adding, updating by id, or
 * removing. The add, update and remove paths change the collection on the WPF dispatcher while
 * holding a lock on the collection. Each row's four price strings come from detail entries matched
 * by fixed HyperLinkId values. Checked rows on the current tab are handed to IgniteHListUpDel
 * subscribers as a lazy sequence.
 */
namespace Pelralix.TradeTiger.Ignite.ViewModel
{
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Ignite.Model;
    using static Pelralix.TradeTiger.Ignite.Model.IgniteBusinessObjects;
    using Pelralix.TradeTiger.Tools;
    using System;
    using RelayCommand = Pelralix.TradeTiger.Global.GlobalRelayCommand;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Threading;

    public class IgniteHLUpdateVM
    {
        /// <summary>
        /// Backing field for RemoveCmd; the constructor assigns it.
        /// </summary>
        RelayCommand _remove;
        /// <summary>
        /// The default view of _obserablehl, so it reflects every add, remove and replace on that
        /// collection.
        /// </summary>
        ICollectionView _IgniteHLCalls;

        /// <summary>
        /// The one store of rows; every add, update and remove works on it, and the view above only
        /// filters it.
        /// </summary>
        ObservableCollectionEx<IgniteHLs> _obserablehl = new ObservableCollectionEx<IgniteHLs>();

        public IgniteHLUpdateVM()
        {
            // The command asks CanExecute, so removal is offered only while a checked row exists
            // on the current tab.
            RemoveCmd = new RelayCommand(new RelayCommand.ActionCallBack(Remove), new Predicate<object>(CanExecute));
            // GetDefaultView hands back the view shared by every binding to this same collection,
            // so the filter set next applies to all of them.
            _IgniteHLCalls = CollectionViewSource.GetDefaultView(_obserablehl);
            _IgniteHLCalls.Filter = new Predicate<object>(Filter);
            // Lets removals raised elsewhere through IgniteBusinessObjects reach this list.
            IgniteBusinessObjects.OnIgniteRemoveHLItemArgs += new IgniteRemoveHLItemArgs(RemoveListItem);
        }

        IgniteHLUpDelAgrs IgniteHLUpDelArgsHandler;
        /// <summary>
        /// Custom add and remove keep subscriptions lock-free, so handlers can be attached from any
        /// thread without losing a concurrent change.
        /// </summary>
        public event IgniteHLUpDelAgrs IgniteHListUpDel
        {
            add
            {
                IgniteHLUpDelAgrs currentHandler = IgniteHLUpDelArgsHandler;
                IgniteHLUpDelAgrs prevHandler;
                do
                {
                    prevHandler = currentHandler;
                    // Builds the new invocation list from the snapshot, not from the live field.
                    IgniteHLUpDelAgrs newHandler = (IgniteHLUpDelAgrs)Delegate.Combine(prevHandler, value);
                    // CompareExchange writes newHandler only if the field still holds prevHandler
                    // and returns what it found; when another thread changed it first, the loop
                    // retries with that newer value.
                    currentHandler = System.Threading.Interlocked.CompareExchange<IgniteHLUpDelAgrs>(
                                       ref IgniteHLUpDelArgsHandler, newHandler, prevHandler);
                }
                while (currentHandler != prevHandler);
            }
            remove
            {
                IgniteHLUpDelAgrs currentHandler = IgniteHLUpDelArgsHandler;
                IgniteHLUpDelAgrs prevHandler;
                do
                {
                    prevHandler = currentHandler;
                    // Delegate.Remove drops the last occurrence of value; when value is absent the
                    // list comes back unchanged and the exchange still succeeds.
                    IgniteHLUpDelAgrs newHandler = (IgniteHLUpDelAgrs)Delegate.Remove(prevHandler, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange<IgniteHLUpDelAgrs>(
                                       ref IgniteHLUpDelArgsHandler, newHandler, prevHandler);
                }
                while (currentHandler != prevHandler);
            }
        }

        /// <summary>
        /// Each item is queued for removal on its own, so this returns before the rows leave the
        /// collection.
        /// </summary>
        public void RemoveItem(List<IgniteHitList> removedItems)
        {
            foreach (IgniteHitList item in removedItems)
                RemoveListItem(item);
        }

        private void RemoveListItem(object d)
        {
            try
            {
                IIgniteHitList objIIgniteHitList = d as IIgniteHitList;
                // The row is looked up on the calling thread; only the removal itself runs on the
                // dispatcher.
                IgniteHLs _hlcall = _obserablehl.FirstOrDefault(o => o.HitListID == objIIgniteHitList.HitListID);
                // BeginInvoke queues the delegate and returns at once, so errors thrown inside it
                // are not caught by this try.
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(delegate
                {
                    lock (_obserablehl)
                    {
                        _obserablehl.Remove(_hlcall);
                    }
                }));
            }
            catch (Exception e)
            {
                Logs.WriteLogLine(GeneralEvents.Reference, this, e.ToString());
            }
        }
        public void AddListItem(List<IgniteHitList> addItems)
        {
            foreach (var item in addItems)
            {
                // Invoke blocks until the delegate has run, so items are added one dispatcher
                // round trip at a time and in list order.
                object access = Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(delegate
                {
                    try
                    {
                        lock (_obserablehl)
                        {
                            // Header fields come from the incoming item. Price levels come from
                            // the matching entry in the hit list store, and stay null when no such
                            // entry exists.
                            IgniteHitList d = IgcBusinessObjects.GetIgniteHitList().FirstOrDefault(o => o.HitListID == item.HitListID);

                            // Looking for an existing row by HitListID keeps one row per id when
                            // the same item arrives twice.
                            IgniteHLs repHL = _obserablehl.FirstOrDefault(o => o.HitListID == item.HitListID);

                            if (repHL == null)
                            {
                                IgniteHLs _hlcall = new IgniteHLs();
                                _hlcall.HitListID = item.HitListID;
                                _hlcall.ScripName = item.SymbolOcc;
                                _hlcall.TradeID = item.HLTypeId;
                                _hlcall.Date = item.HitListDate;
                                repHL = _hlcall;

                                if (d != null)
                                {
                                    // Each price joins disclosed quantity and price with a space,
                                    // for example 100 and 25.5 give "100 25.5"; with no matching
                                    // entry it is null. Unlike UpdateListItem, entries are not
                                    // filtered by Status here.
                                    _hlcall.DemandPriceOne = d.LstHitListDetail.Where(o => o.HyperLinkId == "50466").Select(o =>
                                        (o.DisClosedQty + " " + o.DisClosedPrice)).FirstOrDefault();

                                    _hlcall.DemandPriceTwo = d.LstHitListDetail.Where(o => o.HyperLinkId == "50487").Select(o =>
                                          (o.DisClosedQty + " " + o.DisClosedPrice)).FirstOrDefault();

                                    _hlcall.SupplyPriceOne = d.LstHitListDetail.Where(o => o.HyperLinkId == "50508").Select(o =>
                                        (o.DisClosedQty + " " + o.DisClosedPrice)).FirstOrDefault();

                                    _hlcall.SupplyPriceTwo = d.LstHitListDetail.Where(o => o.HyperLinkId == "50529").Select(o =>
                                       (o.DisClosedQty + " " + o.DisClosedPrice)).FirstOrDefault();

                                }
                                // Remark and IsAutoHL are not set on this path, so the row keeps
                                // whatever IgniteHLs gives them by default.
                                _obserablehl.Add(_hlcall);
                            }
                            else
                                _obserablehl[_obserablehl.IndexOf(repHL)] = repHL;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logs.WriteLogLine(GeneralEvents.Reference, System.Reflection.MethodBase.GetCurrentMethod(), ex);
                    }
                }));
            }
        }
        /// <summary>
        /// Ids are resolved through the hit list store before each UI-thread update.
        /// </summary>
        public void UpdateListItem(List<int> updateItems)
        {
            // The outer try covers the store lookup on the calling thread; the inner one covers
            // the work done on the dispatcher.
            try
            {
                foreach (var item in updateItems)
                {
                    // Only HitListID of the fetched entry is used inside the delegate; the full
                    // entry is looked up again below.
                    IgniteHitList _list = IgcBusinessObjects.GetIgniteHitListById(item);
                    object access = Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(delegate
                    {
                        try
                        {
                            lock (_obserablehl)
                            {
                                IgniteHitList d = IgcBusinessObjects.GetIgniteHitList().FirstOrDefault(o => o.HitListID == _list.HitListID);
                                IgniteHLs _hlcall = _obserablehl.FirstOrDefault(o => o.HitListID == _list.HitListID);
                                // When the entry is missing or has no details, the prices stay as
                                // they were but the row is still written back below.
                                if (d != null)
                                {
                                    if (d.LstHitListDetail.Count > 0)
                                    {
                                        // Entries with Status 2 are skipped, so a price whose only
                                        // matching entries have that status becomes null.
                                        _hlcall.DemandPriceOne = d.LstHitListDetail.Where(o => o.HyperLinkId == "50466" && o.Status != 2).Select(o =>
                                            (o.DisClosedQty + " " + o.DisClosedPrice)).FirstOrDefault();

                                        _hlcall.DemandPriceTwo = d.LstHitListDetail.Where(o => o.HyperLinkId == "50487" && o.Status != 2).Select(o =>
                                              (o.DisClosedQty + " " + o.DisClosedPrice)).FirstOrDefault();

                                        _hlcall.SupplyPriceOne = d.LstHitListDetail.Where(o => o.HyperLinkId == "50508" && o.Status != 2).Select(o =>
                                            (o.DisClosedQty + " " + o.DisClosedPrice)).FirstOrDefault();

                                        _hlcall.SupplyPriceTwo = d.LstHitListDetail.Where(o => o.HyperLinkId == "50529" && o.Status != 2).Select(o =>
                                           (o.DisClosedQty + " " + o.DisClosedPrice)).FirstOrDefault();
                                    }
                                }
                                // Assigning the row to its own index replaces it in place and
                                // keeps its position in the list.
                                _obserablehl[_obserablehl.IndexOf(_hlcall)] = _hlcall;
                            }
                        }
                        catch (Exception ex)
                        {
                            Logs.WriteLogLine(GeneralEvents.Reference, System.Reflection.MethodBase.GetCurrentMethod(), ex);
                        }
                    }));
                }
            }
            catch (Exception e)
            {
                Logs.WriteLogLine(GeneralEvents.Reference, this, e.ToString());
            }
        }
        /// <summary>
        /// Flag 0 reloads, 1 adds from lstHL, 2 updates from lstIds, 3 removes from lstHL; only the
        /// argument for the chosen flag is read, and any other flag does nothing.
        /// </summary>
        public void LoadHLUpdateData(List<IgniteHitList> lstHL, List<int> lstIds, int updateFlag)
        {
            try
            {
                switch (updateFlag)
                {
                    case 0:
                        LoadCalls();
                        break;
                    case 1:
                        AddListItem(lstHL);
                        break;
                    case 2:
                        UpdateListItem(lstIds);
                        break;
                    case 3:
                        RemoveItem(lstHL);
                        break;
                }
            }
            catch (Exception e)
            {
                Logs.WriteLogLine(GeneralEvents.Reference, this, e.ToString());
            }
        }
        /// <summary>
        /// Decides which rows the view shows for the current tab.
        /// </summary>
        private bool Filter(object o)
        {
            bool isTrue = false;

            IgniteHLs hlitem = o as IgniteHLs;

            // Objects that are not IgniteHLs pass the filter.
            if (hlitem == null)
                return true;

            try
            {
                // Tabs are zero-based and TradeID one-based: tab 0 shows TradeID 1, tab 2 shows
                // TradeID 3.
                isTrue = hlitem.TradeID == (_SelectedTabIx + 1);

            }
            catch (Exception e)
            {
                Logs.WriteLogLine(GeneralEvents.Reference, this, e.ToString());
            }

            return isTrue;
        }
        public ICollectionView IgniteHLCalls
        {
            get { return _IgniteHLCalls; }
        }

        /// <summary>
        /// The hit list row picked for deletion on the update screen; null while none is picked.
        /// </summary>
        public IgniteHLs HitListTrade { get; set; }

        /// <summary>
        /// Backing field for SelectedTabIx; Filter, CanExecute and the handler calls all read it.
        /// </summary>
        int _SelectedTabIx;
        public int SelectedTabIx
        {
            get
            {
                return _SelectedTabIx;
            }
            set
            {
                _SelectedTabIx = value;
                // Refresh re-runs Filter over every row. The setter raises no property-change
                // notification of its own.
                _IgniteHLCalls.Refresh();
            }
        }
        /// <summary>
        /// Unlike the other paths that change the collection, this one runs on the caller's thread
        /// and takes no lock.
        /// </summary>
        public void LoadCalls()
        {
            try
            {
                // Clears and rebuilds from the hit list store. Every call is marked New and IsAutoHL
                // false, whatever it was before.
                _obserablehl.Clear();
                List<IgniteHitList> lstHL = IgcBusinessObjects.GetIgniteHitList();
                // The projection only renames fields; it is not grouped despite its name.
                var groupedList = lstHL.Select(o =>
                                new
                                {
                                    Id = o.HitListID,
                                    HitListTypeId = o.HLTypeId,
                                    SymbolOcc = o.SymbolOcc,
                                    HitListDate = o.HitListDate,
                                    Details = o.LstHitListDetail
                                });

                int rowcount = groupedList.Count();
                for (int i = 0; i < rowcount; i++)
                {
                    // Prices here follow the same rule as in AddListItem and take every Status.
                    _obserablehl.Add(new IgniteHLs()
                    {
                        IsAutoHL = false,
                        Remark = HitListUpdateRemark.New,
                        HitListID = groupedList.ElementAt(i).Id,
                        TradeID = groupedList.ElementAt(i).HitListTypeId,
                        Date = groupedList.ElementAt(i).HitListDate,
                        ScripName = groupedList.ElementAt(i).SymbolOcc,
                        DemandPriceOne = groupedList.ElementAt(i).Details.Where(o => o.HyperLinkId == "50466").Select(o =>
                                              (o.DisClosedQty + " " + o.DisClosedPrice)).FirstOrDefault(),
                        DemandPriceTwo = groupedList.ElementAt(i).Details.Where(o => o.HyperLinkId == "50487").Select(o =>
                                              (o.DisClosedQty + " " + o.DisClosedPrice)).FirstOrDefault(),
                        SupplyPriceOne = groupedList.ElementAt(i).Details.Where(o => o.HyperLinkId == "50508").Select(o =>
                                              (o.DisClosedQty + " " + o.DisClosedPrice)).FirstOrDefault(),
                        SupplyPriceTwo = groupedList.ElementAt(i).Details.Where(o => o.HyperLinkId == "50529").Select(o =>
                                              (o.DisClosedQty + " " + o.DisClosedPrice)).FirstOrDefault(),


                    });
                }

            }
            catch (Exception e)
            {
                Logs.WriteLogLine(GeneralEvents.Reference, this, e.ToString());
            }

        }

        /// <summary>
        /// Adds a row built from the passed object itself, with no check for an existing row of the
        /// same HitListID, so repeated calls add duplicates.
        /// </summary>
        public void AddedIgHLUpdate(Object ignitedata)
        {
            try
            {
                IgniteHitList objIgniteHLData = ignitedata as IgniteHitList;
                object access = Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal,
                    new System.Threading.ThreadStart(delegate
                    {
                        lock (_obserablehl)
                        {
                            _obserablehl.Add(new IgniteHLs()
                            {
                                IsAutoHL = false,
                                HitListID = objIgniteHLData.HitListID,
                                Remark = HitListUpdateRemark.New,
                                Date = objIgniteHLData.HitListDate,
                                TradeID = objIgniteHLData.HLTypeId,
                                ScripName = objIgniteHLData.SymbolOcc,
                                DemandPriceOne = objIgniteHLData.LstHitListDetail.Where(o => o.HyperLinkId == "50466").Select(o =>
                                              (o.DisClosedQty + " " + o.DisClosedPrice)).FirstOrDefault(),
                                DemandPriceTwo = objIgniteHLData.LstHitListDetail.Where(o => o.HyperLinkId == "50487").Select(o =>
                                              (o.DisClosedQty + " " + o.DisClosedPrice)).FirstOrDefault(),
                                SupplyPriceOne = objIgniteHLData.LstHitListDetail.Where(o => o.HyperLinkId == "50508").Select(o =>
                                              (o.DisClosedQty + " " + o.DisClosedPrice)).FirstOrDefault(),
                                SupplyPriceTwo = objIgniteHLData.LstHitListDetail.Where(o => o.HyperLinkId == "50529").Select(o =>
                                              (o.DisClosedQty + " " + o.DisClosedPrice)).FirstOrDefault(),
                            });
                        }
                    }));
            }
            catch (Exception e)
            {
                Logs.WriteLogLine(GeneralEvents.Reference, this, e.ToString());
            }
        }
        /// <summary>
        /// True only when some row is checked and the first tab is selected; the checked row may be
        /// on any tab.
        /// </summary>
        private bool CanUpdate(object d)
        {
            if (_obserablehl.Count(o => o.IsCheck) > 0)
            {
                return SelectedTabIx == 0;
            }
            return false;
        }

        public RelayCommand RemoveCmd
        {
            get { return _remove; }
            set { _remove = value; }
        }
        public bool CanExecute(object obj)
        {
            // Counts only rows that are both checked and on the current tab, matching what Remove
            // hands on.
            return _obserablehl.Count(o => (o.IsCheck && o.TradeID == (SelectedTabIx + 1))) > 0;
        }
        private void Update(object d)
        {
            // Handlers run only when at least one is attached.
            if (IgniteHLUpDelArgsHandler != null)
            {
                // The Where sequence is lazy, so IsCheck and SelectedTabIx are read when the
                // handler enumerates it, not when this call is made.
                IgniteHLUpDelArgsHandler(CRUD.Update, true, _obserablehl.Where(o => (o.IsCheck && o.TradeID == (SelectedTabIx + 1))));
            }
        }
        public void Remove(object obj)
        {
            if (IgniteHLUpDelArgsHandler != null)
            {
                // Sends CRUD.Delete with false; Update sends CRUD.Update with true, and DeleteHL
                // sends CRUD.Update with false.
                IgniteHLUpDelArgsHandler(CRUD.Delete, false, _obserablehl.Where(o => (o.IsCheck && o.TradeID == (SelectedTabIx + 1))));
            }
        }
        private void DeleteHL(object d)
        {
            if (IgniteHLUpDelArgsHandler != null)
            {
                IgniteHLUpDelArgsHandler(CRUD.Update, false, _obserablehl.Where(o => (o.IsCheck && o.TradeID == (SelectedTabIx + 1))));
            }
        }
    }
}
