/*
 * Holds the observable list of Ignite hit entries behind a hits view and turns user commands into
 * events that subscribers handle. Data arrives through LoadHLData: records are fetched from
 * IgcBusinessObjects for the current login, mapped into IgniteHitListVM objects by HitsMapping,
 * and then added, replaced or removed on the UI dispatcher. Every change to the list is made while
 * holding a lock on the list itself, and entries are matched by HitsId. The popup, save and chart
 * handlers work from the currently selected hit and catch and log any exception, including those
 * thrown by subscribers. Incoming ticks are buffered in a named queue, and only once a tick thread
 * has been set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Threading;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using static Pelralix.TradeTiger.Ignite.Model.IgniteBusinessObjects;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Printing;
using Pelralix.TradeTiger.Ignite.ViewModel;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Ignite.Model;
using System.Windows.Threading;
using System.Data;
using RelayCommand = Pelralix.TradeTiger.Global.GlobalRelayCommand;


namespace Pelralix.TradeTiger.Ignite.ViewModel
{
    public partial class IgniteHitsVM : Notifier, IIgniteHitsVM
    {
        #region Declarations And Properties

        /// <summary>
        /// Changes to this collection happen only inside Dispatcher.Invoke callbacks while holding
        /// lock(lstIgniteHL). A record whose HitsId is already present replaces the old entry in
        /// place, so each id appears at most once through these paths.
        /// </summary>
        private ObservableCollectionEx<IgniteHitListVM> lstIgniteHL = new ObservableCollectionEx<IgniteHitListVM>();
        public ObservableCollectionEx<IgniteHitListVM> IgniteHL
        {
            get { return lstIgniteHL; }
        }

        private int selectedTabIx;
        public int SelectedTabIx
        {
            get { return selectedTabIx; }
            set { selectedTabIx = value; }
        }

        private RelayCommand showPopup;
        public RelayCommand ShowPopup
        {
            get { return showPopup; }
            set { showPopup = value; }
        }

        private RelayCommand createModifyAlert;
        public RelayCommand CreateModifyAlert
        {
            get { return createModifyAlert; }
            set { createModifyAlert = value; }
        }

        private RelayCommand saveReport;
        public RelayCommand SaveReport
        {
            get { return saveReport; }
            set { saveReport = value; }
        }

        private RelayCommand viewChart;
        public RelayCommand ViewChart
        {
            get { return viewChart; }
            set { viewChart = value; }
        }

        private IgniteHLShowPopupAgrs onIgniteShowPopup;
        /// <summary>
        /// Each event stores its handlers in a private delegate field and changes that field under
        /// lock(this). The raising methods read the field directly and skip the call when no
        /// handler is attached.
        /// </summary>
        public event IgniteHLShowPopupAgrs OnIgniteShowPopup
        {
            add { lock (this) { onIgniteShowPopup = (IgniteHLShowPopupAgrs)Delegate.Combine(onIgniteShowPopup, value); } }
            remove { lock (this) { onIgniteShowPopup = (IgniteHLShowPopupAgrs)Delegate.Remove(onIgniteShowPopup, value); } }
        }

        private IgniteHLSetAlertAgrs onIgniteSetAlert;
        public event IgniteHLSetAlertAgrs OnIgniteSetAlert
        {
            add { lock (this) { onIgniteSetAlert = (IgniteHLSetAlertAgrs)Delegate.Combine(onIgniteSetAlert, value); } }
            remove { lock (this) { onIgniteSetAlert = (IgniteHLSetAlertAgrs)Delegate.Remove(onIgniteSetAlert, value); } }
        }

        private OnIgniteHLSaveReportAgrs onIgniteSaveReport;
        public event OnIgniteHLSaveReportAgrs OnIgniteSaveReport
        {
            add { lock (this) { onIgniteSaveReport = (OnIgniteHLSaveReportAgrs)Delegate.Combine(onIgniteSaveReport, value); } }
            remove { lock (this) { onIgniteSaveReport = (OnIgniteHLSaveReportAgrs)Delegate.Remove(onIgniteSaveReport, value); } }
        }

        private OnIgniteShowChart onIgniteShowChart;
        public event OnIgniteShowChart OnIgniteShowChartHandler
        {
            add { lock (this) { onIgniteShowChart = (OnIgniteShowChart)Delegate.Combine(onIgniteShowChart, value); } }
            remove { lock (this) { onIgniteShowChart = (OnIgniteShowChart)Delegate.Remove(onIgniteShowChart, value); } }
        }

        private List<IgniteAssetType> igniteAsset;
        public List<IgniteAssetType> IgniteAsset
        {
            get { return igniteAsset; }
            set { igniteAsset = value; }
        }

        private IgniteAssetType selectedAsset;
        public IgniteAssetType SelectedAsset
        {
            get { return selectedAsset; }
            set
            {
                // The backing field is passed by ref so the Notifier helper can store the new
                // value and raise the change for SelectedAsset.
                NotifyPropertyChanged("SelectedAsset", ref selectedAsset, value);
            }
        }

        #region New Order

        #endregion

        #endregion

        #region Constructor

        #endregion

        #region Implementing Methods

        #region Hit List


        /// <summary>
        /// Passes the command parameter to save subscribers unchanged. Nothing happens when there
        /// are no subscribers, and a subscriber's exception is logged rather than rethrown.
        /// </summary>
        public void SaveMethod(object obj)
        {
            try
            {
                if (onIgniteSaveReport != null)

                    onIgniteSaveReport(obj, "");

            }
            catch (Exception Ex)
            {
                LogWriter.WriteLog(GeneralEvents.Reference, this, Ex.ToString());
            }
        }

        public void ShowPopupMethod(object obj)
        {
            try
            {
                // The command parameter is ignored and the current SelectedIgniteHL is sent
                // instead. ControlEnableMethodPopup uses the same condition, a non-null selection.
                if (onIgniteShowPopup != null)
                    onIgniteShowPopup(SelectedIgniteHL);
            }
            catch (Exception Ex)
            {
                LogWriter.WriteLog(GeneralEvents.Reference, this, Ex.ToString());
            }
        }


        public void ShowChart(object obj)
        {
            try
            {
                // Does nothing unless a chart handler is attached. With no selected hit, reading
                // HitsId throws, and the exception is caught and logged below.
                if (onIgniteShowChart != null)
                {
                    // The first tuple item is the constant 1. The IgniteCall slot is left at its
                    // default because this path carries a hit record fetched fresh by id rather
                    // than the cached view model.
                    const int HITS = 1;
                    var hitsList = IgcBusinessObjects.GetIgniteHitsListByHitId(Constants.LoginID, SelectedIgniteHL.HitsId);

                    onIgniteShowChart(Tuple.Create(HITS, default(IgniteCall), hitsList), Constants.eAccessModule.IGNITE);
                }
            }
            catch (Exception Ex)
            {
                LogWriter.WriteLog(GeneralEvents.Reference, this, Ex.ToString());
            }
        }


        /// <summary>
        /// Returns true only when a hit is selected. The parameter is not used.
        /// </summary>
        private bool ControlEnableMethodPopup(object dp)
        {
            if (SelectedIgniteHL != null)
                return true;
            return false;
        }



        #endregion

        #region Tick
        #region Queue Approach

        Thread tickThread;

        /// <summary>
        /// Ticks are only added to this named queue here. EnqueueTick is the single producer in
        /// this code.
        /// </summary>
        CQueue<Tick> cTickQueue = new CQueue<Tick>("Ignite Hits");


        public void EnqueueTick(Tick mwvo)
        {
            try
            {
                // A tick is dropped when the hit list is null or tickThread has not been set.
                // Ticks that arrive before then are not buffered.
                if (this.lstIgniteHL == null) return;
                if (tickThread != null)
                    cTickQueue.Enqueue(mwvo);
            }
            catch (Exception Ex)
            {
                LogWriter.WriteLog(GeneralEvents.Reference, this, Ex.ToString());
            }
        }


        #endregion Queue Approach

        #endregion

        #region Load Data

        /// <summary>
        /// Builds the view model from the record and then fills up to four entry-point slots:
        /// entry, and modified entries 1 to 3. For each slot the first detail row with the matching
        /// HitFor and a Status other than 2 supplies the values, and a slot with no such row keeps
        /// whatever the constructor gave it. Any exception, for example a null LstHitListDetail, is
        /// logged and makes the method return null.
        /// </summary>
        private IgniteHitListVM HitsMapping(IgniteHitList obj)
        {
            IgniteHitListVM igHL = null;
            try
            {
                igHL = new IgniteHitListVM(obj);
                var listDetails = obj.LstHitListDetail;
                // The third element joins quantity and price with an underscore, so a quantity of
                // 10 and a price of 250.5 give "10_250.5". The byte element is HitActionRef, which
                // picks the caption below.
                KeyValuePair<byte, string, string> entryPrices = listDetails.Where(x => x.HitFor == HIT_FOR_TYPE.ENTRY_PRICE && x.Status != 2).Select(x => new KeyValuePair<byte, string, string>(x.HitActionRef, x.HitData, x.HitQty.ToString() + "_" + x.HitPrice.ToString())).FirstOrDefault();
                if (entryPrices != null)
                {
                    igHL.EntryPoint = entryPrices.Value;
                    igHL.EntryPointForAlert = entryPrices.Text;
                    // For the entry slot and modified slot 1, action ref 2 selects the OrderID
                    // caption and 3 selects PositionID. Any other value leaves the caption unset.
                    switch (entryPrices.Key)
                    {
                        case 2:
                            igHL.EntryPointCaption = IgniteCaptionCollection.OrderID;
                            break;
                        case 3:
                            igHL.EntryPointCaption = IgniteCaptionCollection.PositionID;
                            break;
                    }
                }

                // The same local is reused for each slot. Each query is independent, so a missing
                // row for one HitFor does not affect the others.
                entryPrices = listDetails.Where(x => x.HitFor == HIT_FOR_TYPE.MODIFIED_ENTRY_PRICE1 && x.Status != 2).Select(x => new KeyValuePair<byte, string, string>(x.HitActionRef, x.HitData, x.HitQty.ToString() + "_" + x.HitPrice.ToString())).FirstOrDefault();
                if (entryPrices != null)
                {
                    igHL.ModifiedEntryPoint1 = entryPrices.Value;
                    igHL.ModifiedEntryPointForAlert1 = entryPrices.Text;
                    switch (entryPrices.Key)
                    {
                        case 2:
                            igHL.ModifiedEntryPointCaption1 = IgniteCaptionCollection.OrderID;
                            break;
                        case 3:
                            igHL.ModifiedEntryPointCaption1 = IgniteCaptionCollection.PositionID;
                            break;
                    }
                }

                entryPrices = listDetails.Where(x => x.HitFor == HIT_FOR_TYPE.MODIFIED_ENTRY_PRICE2 && x.Status != 2).Select(x => new KeyValuePair<byte, string, string>(x.HitActionRef, x.HitData, x.HitQty.ToString() + "_" + x.HitPrice.ToString())).FirstOrDefault();
                if (entryPrices != null)
                {
                    igHL.ModifiedEntryPoint2 = entryPrices.Value;
                    igHL.ModifiedEntryPointForAlert2 = entryPrices.Text;
                    // Modified slots 2 and 3 use a different code set from the entry slot: 4 maps
                    // to ModifiedPositionID and 5 to ModifiedOrderID. A 2 or 3 here sets no
                    // caption.
                    switch (entryPrices.Key)
                    {
                        case 4:
                            igHL.ModifiedEntryPointCaption2 = IgniteCaptionCollection.ModifiedPositionID;
                            break;
                        case 5:
                            igHL.ModifiedEntryPointCaption2 = IgniteCaptionCollection.ModifiedOrderID;
                            break;
                    }
                }

                entryPrices = listDetails.Where(x => x.HitFor == HIT_FOR_TYPE.MODIFIED_ENTRY_PRICE3 && x.Status != 2).Select(x => new KeyValuePair<byte, string, string>(x.HitActionRef, x.HitData, x.HitQty.ToString() + "_" + x.HitPrice.ToString())).FirstOrDefault();
                if (entryPrices != null)
                {
                    igHL.ModifiedEntryPoint3 = entryPrices.Value;
                    igHL.ModifiedEntryPointForAlert3 = entryPrices.Text;
                    switch (entryPrices.Key)
                    {
                        case 4:
                            igHL.ModifiedEntryPointCaption3 = IgniteCaptionCollection.ModifiedPositionID;
                            break;
                        case 5:
                            igHL.ModifiedEntryPointCaption3 = IgniteCaptionCollection.ModifiedOrderID;
                            break;
                    }
                }
            }
            catch (Exception Ex)
            {
                LogWriter.WriteLog(GeneralEvents.Reference, nameof(HitsMapping), Ex.ToString());
                return null;
            }

            return igHL;
        }

        /// <summary>
        /// Full reload. Each record is mapped on the calling thread, then one synchronous
        /// dispatcher call per record adds it or replaces the entry with the same HitsId. Entries
        /// already in the list whose ids are missing from the fetched list are left in place.
        /// </summary>
        private void LoadIgniteHitList()
        {
            try
            {
                var lstIgnHL = IgcBusinessObjects.GetIgniteHitsList(Constants.LoginID);

                for (int i = 0; i < lstIgnHL.Count; i++)
                {
                    var tempObj = lstIgnHL[i];
                    var objIgnHL = HitsMapping(tempObj);
                    // Dispatcher.Invoke blocks until the UI thread has applied this record.
                    // Records are therefore applied in list order, one at a time.
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)delegate ()
                    {
                        try
                        {
                            // Takes the same list lock as the add and remove paths, so the search
                            // by HitsId and the write happen as one step.
                            lock (lstIgniteHL)
                            {
                                IgniteHitListVM existedItem = lstIgniteHL.FirstOrDefault(y => y.HitsId == tempObj.HitsId);

                                if (existedItem == null)
                                    lstIgniteHL.Add(objIgnHL);
                                else
                                    lstIgniteHL[lstIgniteHL.IndexOf(existedItem)] = objIgnHL;
                            }
                        }
                        catch (Exception ex)
                        {
                            LogWriter.WriteLog(GeneralEvents.Reference, MethodBase.GetCurrentMethod(), ex);
                        }
                    });
                }
            }
            catch (Exception Ex)
            {
                LogWriter.WriteLog(GeneralEvents.Reference, "LoadIgniteHitList_Load", Ex.ToString());
            }
        }


        /// <summary>
        /// read new ignite call's  from Database
        /// </summary>
        private void LoadIgniteHLAdd(List<int> lstAddIDs)
        {
            try
            {
                foreach (int id in lstAddIDs)
                {
                    var offSetIndex = IgcBusinessObjects.GetIgniteHitsListByHitId(Constants.LoginID, id);
                    var objIgnHL = HitsMapping(offSetIndex);
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)delegate ()
                    {
                        try
                        {
                            lock (lstIgniteHL)
                            {
                                // The lookup uses HitsId from the fetched record, not the
                                // requested id.
                                IgniteHitListVM existedItem = lstIgniteHL.FirstOrDefault(y => y.HitsId == offSetIndex.HitsId);

                                if (existedItem == null)
                                    lstIgniteHL.Add(objIgnHL);
                                else
                                    lstIgniteHL[lstIgniteHL.IndexOf(existedItem)] = objIgnHL;
                            }
                        }
                        catch (Exception ex)
                        {
                            LogWriter.WriteLog(GeneralEvents.Reference, MethodBase.GetCurrentMethod(), ex);
                        }
                    });

                }
            }
            catch (Exception Ex)
            {
                LogWriter.WriteLog(GeneralEvents.Reference, "LoadIgniteHLAdd", Ex.ToString());
            }
        }

        /// <summary>
        /// Removes the entry for each id on the UI thread. An id that is not in the list is
        /// silently skipped.
        /// </summary>
        private void LoadIgniteHLRemove(List<int> lstRemoveIDs)
        {
            try
            {
                foreach (int id in lstRemoveIDs)
                {
                    var removeId = id;
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)delegate ()
                    {
                        try
                        {
                            lock (lstIgniteHL)
                            {
                                IgniteHitListVM existedItem = lstIgniteHL.FirstOrDefault(y => y.HitsId == removeId);

                                if (existedItem != null)
                                    lstIgniteHL.Remove(existedItem);
                            }
                        }
                        catch (Exception ex)
                        {
                            LogWriter.WriteLog(GeneralEvents.Reference, MethodBase.GetCurrentMethod(), ex);
                        }
                    });
                }
            }
            catch (Exception Ex)
            {
                LogWriter.WriteLog(GeneralEvents.Reference, "LoadIgniteHLAdd", Ex.ToString());
            }
        }

        /// <summary>
        /// updateFlag selects the action, and any value other than 0 to 3 does nothing. 0 reloads
        /// everything and ignores both lists. 1 re-fetches the distinct HitsIds of lstHL. 2
        /// re-fetches lstIds as given. 3 removes the distinct HitsIds of lstHL. A null list for the
        /// chosen case causes an exception that is logged.
        /// </summary>
        public void LoadHLData(List<IgniteHitList> lstHL, List<int> lstIds, int updateFlag)
        {
            try
            {
                switch (updateFlag)
                {
                    case 0:
                        LoadIgniteHitList();
                        break;
                    case 1:
                        // Distinct avoids fetching the same id twice. Records with HitsIds 7, 7
                        // and 9 produce the list [7, 9] and two fetches.
                        List<int> lstHitIds = lstHL.Select(p => p.HitsId).Distinct().ToList();
                        LoadIgniteHLAdd(lstHitIds);
                        // Level-watch subscriptions are refreshed only when the hit list is open,
                        // and only after every added record has been applied on the UI thread.
                        if (Constants.IsIgniteHitListOpen)
                        {
                            IgcBusinessObjects.AddSubsUnsubForLevels(Constants.eAccessModule.IGNITE, eIgnitetabs.IgniteLevelWatch);
                        }

                        break;
                    case 2:
                        LoadIgniteHLAdd(lstIds);
                        break;
                    case 3:
                        List<int> lstHistIds = lstHL.Select(p => p.HitsId).Distinct().ToList();
                        // Removal from the list finishes before the feed subscriptions are
                        // dropped, because each dispatcher call is synchronous.
                        LoadIgniteHLRemove(lstHistIds);

                        IgcBusinessObjects.RemoveFeedSubscription(lstHL);
                        break;
                }
            }
            catch (Exception Ex)
            {
                LogWriter.WriteLog(GeneralEvents.Reference, this, Ex.ToString());
            }
        }
        #endregion

        #region PlaceOrder

        #endregion
        #endregion
    }
}
