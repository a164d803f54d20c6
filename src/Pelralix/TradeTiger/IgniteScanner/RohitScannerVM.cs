/*
 * Keeps the scanner's call list, the signal and indicator choices, and an index tree for a combo
 * box, all for data binding. The constructor copies reference lists from
 * RohitScannerBusinessObjects.Reference, selects the first of each, seeds RSCallWatch and
 * subscribes BindOnUi to OnCallWatchCompleted. Each incoming batch is merged into RSCallWatch by
 * scrip code on the WPF dispatcher, and then every subscriber of the static OnShowBtnEnable event
 * is called. IndexList builds its tree from MarketData on first read, and ComBoIndexList flattens
 * it. SwitchSegment passes the distinct scrip code and series pairs of the current calls to
 * SubscribeUnSubscribe.
 */
using System;
using Pelralix.TradeTiger.Global;
using System.Collections.ObjectModel;
using Pelralix.TradeTiger.Tools;
using DevExpress.Xpf.Bars;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Threading;
using System.Windows;

namespace Pelralix.TradeTiger.IgniteScanner
{
    public class RohitScannerVM : Notifier, INotifyPropertyChanged
    {
        private ObservableCollection<RohitScanDataModel> _rsCallWatch;
        private RohitScanDataModel _rsCallDetails;
        private Signal _selectedSignalType;
        private Indicator _selectedIndicatorType;
        private List<Signal> _signalType;
        private List<Indicator> _indicatorType;
        private int _indexcount;
        /// <summary>
        /// Static, so one invocation list is shared by every instance and is changed only through
        /// the OnShowBtnEnable accessors.
        /// </summary>
        private static OnRSShowBtnEnabledHandler OnShowbtnEnabled;
        private ObservableCollection<XCashIndexMaster> _cashindexmaster = new ObservableCollection<XCashIndexMaster>();
        /// <summary>
        /// Filled by Fill and only ever added to, so entries collect across reads of
        /// ComBoIndexList.
        /// </summary>
        public ObservableCollection<XCashIndexMaster> combolist = new ObservableCollection<XCashIndexMaster>();

        public delegate void OnRSShowBtnEnabledHandler();

        public RohitScannerVM()
        {
            SignalType = new List<Signal>();
            SignalType.AddRange(RohitScannerBusinessObjects.Reference.SignalType);
            // Indexing the first element throws if the reference signal list is empty, so that
            // list must hold at least one entry before construction; the same holds for indicators
            // below.
            SelectedSignalType = SignalType[0];

            IndicatorType = new List<Indicator>();
            IndicatorType.AddRange(RohitScannerBusinessObjects.Reference.IndicatorType);
            SelectedIndicatorType = IndicatorType[0];

            // Starts from a copy of the business object's current calls; later merges change this
            // collection, not the source list.
            RSCallWatch =new ObservableCollection<RohitScanDataModel>(RohitScannerBusinessObjects.Reference.LstRSCallDetails);
            RohitScannerBusinessObjects.OnCallWatchCompleted += BindOnUi;
        }

        public ObservableCollection<RohitScanDataModel> RSCallWatch
        {
            get { return _rsCallWatch; }
            set
            {
                NotifyPropertyChanged("RSCallWatch", ref _rsCallWatch, value);
            }
        }

        public RohitScanDataModel SelectedCall
        {
            get { return _rsCallDetails; }
            set
            {
                NotifyPropertyChanged("SelectedCall", ref _rsCallDetails, value);
            }
        }

        public Signal SelectedSignalType
        {
            get { return _selectedSignalType; }
            set
            {
                NotifyPropertyChanged("SelectedSignalType", ref _selectedSignalType, value);
            }
        }

        public Indicator SelectedIndicatorType
        {
            get { return _selectedIndicatorType; }
            set
            {
                NotifyPropertyChanged("SelectedIndicatorType", ref _selectedIndicatorType, value);
            }
        }

        public List<Signal> SignalType
        {
            get {
                return _signalType;
            }
            set {
                _signalType = value;
            }
        }

        public List<Indicator> IndicatorType
        {
            get
            {
                return _indicatorType;
            }
            set
            {
                _indicatorType = value;
            }
        }

        private void BindOnUi(ObservableCollection<RohitScanDataModel> RohitCollection)
        {
            try
            {
                // The row updates are only queued here, so the button handlers below can run
                // before the queued merges have been applied.
                OnNewDataReceived(RohitCollection);

                if (OnShowbtnEnabled != null)
                    OnShowbtnEnabled();
            }
            catch (Exception ex) { GeneralEvents.Reference.OnCrash(this, "BindOnUi() method in PostNewsGridVM  " + ex.ToString()); }
        }

        private void OnNewDataReceived(ObservableCollection<RohitScanDataModel> RohitCollection)
        {
            try
            {
                foreach (var item in RohitCollection)
                {
                    // The dispatcher delegate captures this item, so each queued call merges its
                    // own row.
                    RohitScanDataModel ItemData = item;
                    // Each row gets its own dispatcher call at Normal priority, so the bound
                    // collection is changed on the UI thread.
                    object objWorker = Utility.WPFParent.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate()
                    {
                        try
                        {
                            // The lock is taken on the collection instance read at this moment.
                            var tempRSCallWatch = RSCallWatch;
                            bool locked = false;
                            try
                            {
                                // This overload sets locked only once the lock is held, so the
                                // finally block exits only a lock that was taken.
                                System.Threading.Monitor.Enter(tempRSCallWatch, ref locked);
                                // Rows match on ScripCode alone: for an existing row with code
                                // 500, a new item with code 500 replaces it at the same position;
                                // an item with an unseen code is appended.
                                var row = RSCallWatch.FirstOrDefault(rowView => rowView.ScripCode == ItemData.ScripCode);

                                if (row == null)
                                    RSCallWatch.Add(ItemData);
                                else
                                    RSCallWatch[RSCallWatch.IndexOf(row)] = ItemData;
                            }
                            finally
                            {
                                if (locked)
                                    System.Threading.Monitor.Exit(tempRSCallWatch);
                            }
                        }
                        catch (Exception ex) { GeneralEvents.Reference.OnCrash(this, "OnNewDataReceived() method is BindingOnUi.cs  " + ex.ToString()); }
                        });
                }
            }
            catch (Exception ex) { GeneralEvents.Reference.OnCrash(this, "OnNewDataReceived() method in PostNewsGridVM  " + ex.ToString()); }
        }

        /// <summary>
        /// Explicit accessors combine handlers into the static delegate, so handlers added through
        /// any instance's class are called by every BindOnUi.
        /// </summary>
        public static event OnRSShowBtnEnabledHandler OnShowBtnEnable
        {
            add
            {
                OnShowbtnEnabled = (OnRSShowBtnEnabledHandler)Delegate.Combine(OnShowbtnEnabled, value);
            }
            remove
            {
                OnShowbtnEnabled = (OnRSShowBtnEnabledHandler)Delegate.Remove(OnShowbtnEnabled, value);
            }

        }

        /// <summary>
        /// Setting this to true makes the next IndexList read clear and rebuild the tree; the
        /// rebuild sets it back to false.
        /// </summary>
        public bool isReconnect;
        public ObservableCollection<XCashIndexMaster> IndexList
        {
            get
            {
                if (isReconnect)
                {
                    _cashindexmaster.Clear();
                }
                if (_cashindexmaster != null)
                {
                    // A non-empty tree is returned as is, so MarketData is read only on the first
                    // access or after a reconnect.
                    if (_cashindexmaster.Count() > 0)
                    {
                        return _cashindexmaster;
                    }
                }
                XCashIndexMaster item = new XCashIndexMaster();
                XCashIndexMaster itemIndexgroup = new XCashIndexMaster();
                // The tree has one root, SELECT, whose children are the group names; for example
                // group A with an index X in group A gives SELECT, then A, then X.
                itemIndexgroup.symbol = "SELECT";
                 _cashindexmaster.Add(itemIndexgroup);
                
                foreach (var allindexgroup in MarketData.ListIndexgroup)
                {
                    item = new XCashIndexMaster();
                    item.symbol = allindexgroup;
                    itemIndexgroup.Items.Add(item);
                    foreach (var indexgroup in MarketData.NCIndexMaster.Values)
                    {
                        if (item.symbol == indexgroup.IndexGroup)
                        {
                            // symbol and indexname both take the index code, while pricechange
                            // holds the group name.
                            item.Items.Add(new XCashIndexMaster {symbol =indexgroup.IndexCode  ,indexname = indexgroup.IndexCode ,pricechange = indexgroup.IndexGroup,IndexGroup = allindexgroup});
                        }
                    }
                }
                isReconnect = false;



                return _cashindexmaster;
            }
            set
            {
                new ObservableCollection<XCashIndexMaster>(value);
            }
        }
        public ObservableCollection<XCashIndexMaster> ComBoIndexList
        {
            get
            {
                // Fill runs on every read, so each read can add entries found in the tree since
                // the last one.
                Fill();
                return combolist;
            }
            set
            {
               new ObservableCollection<XCashIndexMaster>(value);
            }
        }

        /// <summary>
        /// Takes each top-level node without children, or else its children. With the SELECT root
        /// holding groups A and B, combolist gets A and B; with no groups, SELECT itself is added.
        /// Entries are skipped when Contains finds them, which uses the equality of
        /// XCashIndexMaster.
        /// </summary>
        private void Fill()
        {
            var groups2 = new List<XCashIndexMaster>();
            foreach (XCashIndexMaster item in IndexList)
            {
                if (item.Items.Count == 0)
                {
                    groups2.Add(item);
                }
                else
                {
                    groups2.AddRange(item.Items);
                }
            }
            foreach (var groups in groups2)
            {
                if (!combolist.Contains(groups))
                   combolist.Add(groups);
            }
        }

        internal void SwitchSegment()
        {
            try
            {
                List<MarketWatchItem> listMarketWatch = new List<MarketWatchItem>();
                MarketWatchItem oMarketWatch = null;
                // A snapshot, so changes queued on the dispatcher do not alter the loop.
                foreach (var item in RSCallWatch.ToList())
                {
                    oMarketWatch = new MarketWatchItem();
                    int tempScripCode = item.ScripCode;
                    oMarketWatch.ScripCode = tempScripCode.ToString();
                    oMarketWatch.Series = item.Series;
                    // Pairs are compared on the scrip code text and series, so two calls for the
                    // same scrip and series yield one entry.
                    if (!listMarketWatch.Any(x => x.ScripCode == oMarketWatch.ScripCode && x.Series == oMarketWatch.Series))
                        listMarketWatch.Add(oMarketWatch);
                }
                // The whole distinct list goes out in one call, with true as the first argument.
                RohitScannerBusinessObjects.Reference.SubscribeUnSubscribe(true, listMarketWatch);
            }
            catch (Exception ex) { GeneralEvents.Reference.OnCrash(this, "SwitchSegment() method in RohitScannerVM  " + ex.ToString()); }
        }
    }
}
