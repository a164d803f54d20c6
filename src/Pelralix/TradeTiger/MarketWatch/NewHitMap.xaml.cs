/*
 * Builds and refreshes a WPF heat map of scrips for a chosen market segment and index, and keeps a
 * back stack of the segment and index pairs already shown. Show, Back, a search, a double click on
 * an index tile and the first load all go through btnShow_Click, which collects MarketWatchItem
 * entries from the scrip and index master data. AddItemsInHitmap then queues those entries to the
 * thread pool, where AddItemsInHistMap rebuilds lstMap on the UI thread and swaps scrip
 * subscriptions through OnScripSubscription. A second queued call, SortTradePrice, recolours the
 * tiles and binds a sorted view, while a background loop clears stale up or down markers; all
 * three take objSyncContext. Each instance joins the static HitMapList on construction and leaves
 * it in Dispose, and RebindGrid walks that list to refresh every open map.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.MarketWatch
{
    /// <summary>
    /// Interaction logic for NewHitMap.xaml
    /// </summary>
    [Serializable]
    public partial class NewHitMap : UserControl, IDisposable
    {
        #region Global Declarations

        #region  Event and Handler definition
        /// <summary>
        /// Carries a title and a list of items; OnAddToMktWatchClick passes an empty title for one
        /// tile and "- All -" for the whole map.
        /// </summary>
        public delegate void MarketWatchHandler(string title, List<MarketWatchItem> lstmktItem);
        public delegate void OnClickHandler(MarketWatchItem mktItem);
        public delegate void OnClickHandlers(IOrder objItem);
        public delegate void OnOpenHitMapSettingsHandler(object sender);
        public delegate void OnOrderHandler(Constants.OrderTradeType ordType, Constants.NewOrderStatus orderStatus, MarketWatchItem mktItem);
        /// <summary>
        /// Called with isSubscribe false for the tiles being dropped and true for the new ones; on
        /// subscribe, the returned list is handed to SubcribedAddItemsInHitmap to prune tiles.
        /// </summary>
        public delegate List<MarketWatchItem> OnScripSubscriptionHandler(List<MarketWatchItem> mktItems, bool isSubscribe);

        /// <summary>
        /// NonSerialized on the backing field keeps each event's subscriber list out of the
        /// BinaryFormatter output written by SerializeHMSettings.
        /// </summary>
        [field: NonSerialized]
        public event OnOpenHitMapSettingsHandler OnOpenHitMapSettings;
        [field: NonSerialized]
        public event OnScripSubscriptionHandler OnScripSubscription;
        [field: NonSerialized]
        public event OnClickHandler OnClick;
        [field: NonSerialized]
        public event OnClickHandler OnDoubleClick;
        [field: NonSerialized]
        public event OnClickHandlers OnBuySellClick;
        [field: NonSerialized]
        public event MarketWatchHandler OnAddToMktWatchClick;
        #endregion
        /// <summary>
        /// Height given to the toolbar row. A value above zero makes the first load call Show, and
        /// btnShow_Click uses it to choose which UAT entry to log; it is also saved in the
        /// template.
        /// </summary>
        public int gridLen = 0;

        /// <summary>
        /// Last item list built by a Cash or BSE show; the UAT log reads it when the toolbar row
        /// has no height.
        /// </summary>
        List<MarketWatchItem> scripList = null;
        List<string> lstIndexes = new List<string>();
        /// <summary>
        /// Layout template stored by AddItemsInHitmapForLayout and read once, on the first Loaded,
        /// while isLayout is set.
        /// </summary>
        HeatMapTemplate serObj = new HeatMapTemplate();
        /// <summary>
        /// One shared instance, overwritten by each left or right click on a tile, so the menu
        /// handlers, RaiseBuySellEvents and ContextMenu_Opened all act on the last tile clicked.
        /// </summary>
        MarketWatchItem mktWatchItem = new MarketWatchItem();
        NewHitMapVM vm = new NewHitMapVM();
        /// <summary>
        /// Loaded can fire again when the control is re-added to a visual tree, so this flag limits
        /// the setup to the first time.
        /// </summary>
        bool isFirstLoad = true;
        /// <summary>
        /// NC index codes that appear in the NC index master, followed by all BC indexes; built on
        /// first load and searched by GetIndexCode and ContextMenu_Opened.
        /// </summary>
        List<IndexCodeName> lstTotalIndices;
        HeatMap hmSelected = null;

        /// <summary>
        /// Set by AddItemsInHitmapForLayout and cleared by the first Loaded, which then restores
        /// from serObj instead of showing the default index.
        /// </summary>
        private bool isLayout;
        /// <summary>
        /// Shared by all instances: the constructor adds each one and only Dispose removes it.
        /// </summary>
        public static List<NewHitMap> HitMapList = new List<NewHitMap>();
        String CurrSeg = string.Empty;

        XCashIndexMaster currentItem = null;
        XCashIndexMaster prevCurrentItem = null;
        /// <summary>
        /// History of (segment, index) pairs; btnShow_Click pushes a pair when the selection
        /// changes and btnBack_Click pops to return to the previous one.
        /// </summary>
        Stack<Tuple<string, XCashIndexMaster>> stIndexList = new Stack<Tuple<string, XCashIndexMaster>>();
        String prevSeg = string.Empty;

        /// <summary>
        /// True only while btnBack_Click calls btnShow_Click, so that call skips the history
        /// bookkeeping and does not push the pair it is returning to.
        /// </summary>
        bool isBack = false;
        /// <summary>
        /// Volatile so the timer thread reads the value written by Dispose on another thread.
        /// </summary>
        volatile bool isDisposed = false;

        TreeView tvConditions;
        List<String> lstSortOptions;
        Popup Popup = null;

        /// <summary>
        /// Item that stands for the selected or double-clicked index; GetIndexCode fills its
        /// Description and IsIndexFound compares against its ScripCode.
        /// </summary>
        MarketWatchItem mktItemClicked;

        /// <summary>
        /// Holds three entries, and their positions 0, 1 and 2 are the sort indexes used by layout
        /// restore, RebindGrid, SortTradePrice and cmbSort_SelectionChanged.
        /// </summary>
        public List<string> LstSortOptions
        {
            get { return lstSortOptions; }
            set { lstSortOptions = value; }
        }
        #endregion Global Declaration

        #region CTOR
        /// <summary>
        /// Errors are logged rather than thrown, so a partly set up control can still be returned
        /// to the caller. A non-null mktItems list is queued for display through AddItemsInHitmap,
        /// and grdLen sets the toolbar row height in both branches.
        /// </summary>
        public NewHitMap(List<MarketWatchItem> mktItems, int grdLen)
        {
            try
            {
                InitializeComponent();
                gridLen = grdLen;
                // The theme brushes go into vm before it becomes the DataContext, so the first
                // bindings pick them up.
                vm.Background = Global.Utility.GetThemeBackground();
                vm.ButtonForeground = this.Resources["T_Btn.Foreground"] as Brush;
                vm.DownBorder = this.Resources["T_DownBorder"] as Brush;
                this.DataContext = vm;
                hModelnew.ViewModel = vm;
                this.Background = vm.Background;
                LstSortOptions = new List<string>();
                // The order fixes the sort indexes: 0 is change percent, 1 is time and 2 is
                // custom.
                LstSortOptions.Add("By Change%");
                LstSortOptions.Add("By Time");
                LstSortOptions.Add("Custom");
                cmbSort.ItemsSource = LstSortOptions;
                // From here the instance is reachable through the static list until Dispose
                // removes it.
                HitMapList.Add(this);
                if (mktItems != null)
                {
                    AddItemsInHitmap(mktItems);
                    rdToolBar.Height = new GridLength(gridLen);
                }
                else
                {
                    rdToolBar.Height = new GridLength(gridLen);
                }

                if (Constants.ImagesColors.Count == 0)
                {
                    List<ColorSetting> defaultImagesColors = Global.Utility.GetDefaultImagesColors();
                }
                if (Constants.ConditionsColors.Count == 0)
                {
                    List<ColorSetting> defaultConditionsColors = Global.Utility.GetDefaultSelectedColors();
                }

                // The legend shows image colours when Constants.IsTradeChange is 0 and condition
                // colours for any other value; later sorts switch it by sort index instead.
                if (Constants.IsTradeChange == 0)
                {
                    dtInfo.ItemsSource = Constants.ImagesColors;
                }
                else
                {
                    dtInfo.ItemsSource = Constants.ConditionsColors;
                }

                // Fills the segment combo now, because the Loaded handler reads cmbMarSeg.Text.
                EnableRights();
                base.Loaded += new RoutedEventHandler(NewHitMap_Loaded);
                // Starts a background thread that loops until Dispose is called. Dispose ends it.
                Thread ThTime = new Thread(TimeExchange) { IsBackground = true, Name = "HM_TimeExchangeLoop_New" };
                ThTime.Start();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, string.Concat("NewHitmap_CTOR-> ", ex.ToString()));
            }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
        }
        #endregion CTOR
        #region Member Functions
        /// <summary>
        /// Selects the segment and index given by a search and shows them
        /// </summary>
        /// <param name="Exchname"></param>
        /// <param name="Indxname"></param>
        public void SetValuesforSearch(string Exchname, string Indxname)
        {
            if (Indxname == "NC")
            {
                cmbMarSeg.SelectedIndex = 0;
                cmbIndex.SelectedItem = vm.IndexList.Where(x => x.ExchListIndexCode == Exchname).FirstOrDefault();
                btnShow_Click(null, null);
                return;
            }
            if (Indxname == "BC")
            {
                cmbMarSeg.SelectedIndex = 1;
                cmbIndex.SelectedItem = vm.IndexList.Where(x => x.ExchListIndexCode == Exchname).FirstOrDefault();
                btnShow_Click(null, null);
            }
        }

        /// <summary>
        /// to update time on heatmap time
        /// </summary>
        void TimeExchange()
        {
            while (!isDisposed)
            {
                Thread.Sleep(2000);
                try
                {
                    // Runs every two seconds until Dispose on a background thread, holding
                    // objSyncContext. A tile whose ExTime is older than the exchange clock loses its
                    // up or down marker.
                    lock (objSyncContext)
                    {
                        // The lock is the same one taken while lstMap is rebuilt and sorted, so
                        // this index loop does not run while the list is being replaced.
                        for (int k = 0; k < lstMap.Count; k++)
                        {
                            if (lstMap[k].ExTime < Constants.ExchangeTime)
                            {
                                lstMap[k].upDown = null;
                            }
                        }
                    }
                }
                catch (ArgumentException aex)
                {
                    GeneralEvents.Reference.LogError(this, String.Concat("TimeExchange-> ", aex.ToString()));
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.LogError(this, String.Concat("TimeExchange-> ", ex.ToString()));
                }
            }
        }

        /// <summary>
        /// On the first load only, this fills the index list, records the current segment and index
        /// as the starting point for the history, and then either shows the default index or
        /// restores a saved layout.
        /// </summary>
        private void NewHitMap_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            if (isFirstLoad)
            {
                isFirstLoad = false;
                if (lstTotalIndices != null)
                {
                    lstTotalIndices.Clear();
                }

                // Rebuilds lstTotalIndices from the master data; the Clear above empties the old
                // list first, but this call assigns a new one.
                GetIndexCodeName();

                if (cmbIndex.SelectedItem != null)
                {
                    currentItem = cmbIndex.SelectedItem as XCashIndexMaster;
                }

                CurrSeg = cmbMarSeg.Text;
                btnBack.IsEnabled = false;
                // Without a layout, Show runs only when the toolbar row is visible; a hidden
                // toolbar leaves the map to the items given to the constructor.
                if (!isLayout)
                {
                    if (rdToolBar.Height.Value > 0)
                    {
                        btnShow_Click(null, null);
                        return;
                    }
                }
                else
                {
                    isLayout = false;
                    if (serObj != null)
                    {
                        // A saved layout with a grid length of zero restores the index and sort
                        // but does not call Show. Sort entries map the same way as below.
                        if (serObj.gridLength == 0)
                        {
                            foreach (var item in cmbIndex.Items)
                            {
                                if (((XCashIndexMaster)item).ExchListIndexCode == serObj.Index)
                                {
                                    cmbIndex.SelectedItem = item;
                                }
                            }
                            if (serObj.sortBy == "Custom")
                            {
                                cmbSort.SelectedIndex = 2;
                                return;
                            }
                            cmbSort.SelectedIndex = serObj.sortBy.StartsWith("By Change%") ? 0 : 1;
                            return;
                        }

                        // When several items share the saved code, the last match stays selected;
                        // with no match the current index is kept. Setting cmbSort.SelectedIndex
                        // below also raises cmbSort_SelectionChanged, which queues its own sort.
                        foreach (var item in cmbIndex.Items)
                        {
                            if (((XCashIndexMaster)item).ExchListIndexCode == serObj.Index)
                            {
                                cmbIndex.SelectedItem = item;
                            }
                        }
                        // Saved sort text maps to a position: "Custom" gives 2, text starting with
                        // "By Change%" gives 0, and any other text, such as "By Time", gives 1.
                        if (serObj.sortBy == "Custom")
                        {
                            cmbSort.SelectedIndex = 2;
                        }
                        else if (serObj.sortBy.StartsWith("By Change%"))
                        {
                            cmbSort.SelectedIndex = 0;
                        }
                        else
                        {
                            cmbSort.SelectedIndex = 1;
                        }
                        btnShow_Click(null, null);
                    }
                }
            }
        }

        /// <summary>
        /// to get indices for the exchanges
        /// </summary>
        private void GetIndexCodeName()
        {
            try
            {
                /// Getting Indices list from Index Master files. 
                List<string> lstComboIndices = MarketData.GetCashIndices();

                /// Getting Indices list from Scripmaster files based on Indices from Index Master.  
                IEnumerable<string> lstNCIndex = MarketData.NCScripmaster.Values.Select(x => x.IndexList).Distinct();
                foreach (var item in lstNCIndex.ToList())
                {
                    string[] arrG = item.Split(Constants.Comma.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < arrG.Length; i++)
                    {
                        if (!lstComboIndices.Contains(arrG[i]))
                        {
                            lstComboIndices.Add(arrG[i]);
                        }
                    }
                }

                lstTotalIndices = (from m in MarketData.NCIndexMaster.Values
                                   join i in lstComboIndices
                                   on m.IndexCode equals i
                                   select new IndexCodeName { IndexCode = m.IndexCode, IndexName = m.IndexName }).Distinct().ToList();

                /// Getting Indices from BC Exchanges.
                List<IndexCodeName> lstBCIndices = (from m in MarketData.BCIndexMaster.Values
                                                    select new IndexCodeName { IndexCode = m.IndexCode, IndexName = m.IndexName }).Distinct().ToList();

                /// Merging indices
                if (lstTotalIndices != null)
                {
                    // BC indexes come after the NC ones, so a FirstOrDefault lookup by code
                    // returns the NC entry when both exchanges share a code.
                    lstTotalIndices.AddRange(lstBCIndices);
                }
                else
                {
                    lstTotalIndices = lstBCIndices;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, string.Concat("GetIndexCodeName-> ", ex.ToString()));
            }
        }

        /// <summary>
        /// To refresh the grid
        /// </summary>
        public void RebindGrid()
        {
            try
            {
                foreach (var item in HitMapList)
                {
                    // The source is set to null first, so assigning the same colour list again
                    // still makes the legend rebuild its rows.
                    item.dtInfo.ItemsSource = null;

                    if (SelecetdSortIndex == 0)
                    {
                        item.dtInfo.ItemsSource = Constants.ImagesColors;
                    }
                    else
                    {
                        item.dtInfo.ItemsSource = Constants.ConditionsColors;
                    }

                    foreach (HeatMap map in item.lstMap)
                    {
                        if (SelecetdSortIndex == 0)
                        {
                            map.ColorSetter = ColorSet(map.percentChange);
                        }
                        else if (SelecetdSortIndex == 1)
                        {
                            map.ColorSetter = ColorSet(map.ChangeAverageTradePercentage);
                        }
                        map.SetValuesForUpdate();
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, string.Concat("HeatMap_RebindGrid-> ", ex.ToString()));
            }
        }

        /// <summary>
        /// Rebuilds the segment list from the trading statuses in the order Cash, BSE, Commodity,
        /// Currency, Derivative. The HeatMap app lists every segment whose status is not None.
        /// Other apps list Cash and BSE only for TradeTiger, Commodity and Currency only for
        /// TradeTigerForBanking, and Derivative for any app whose status allows it. vm.Exchange
        /// gets the first entry, or null when the list is empty.
        /// </summary>
        public void EnableRights()
        {
            if (lstIndexes.Count > 0)
            {
                lstIndexes.Clear();
            }

            if (Constants.AppID == Constants.AppIDs.HeatMap)
            {
                if (Constants.NseCashStatus != Constants.TradeStatus.None)
                    lstIndexes.Add("Cash");
                if (Constants.BseCashStatus != Constants.TradeStatus.None)
                    lstIndexes.Add("BSE");
                if (Constants.McxStatus != Constants.TradeStatus.None)
                    lstIndexes.Add("Commodity");
                if (Constants.CurrencyStatus != Constants.TradeStatus.None)
                    lstIndexes.Add("Currency");
                if (Constants.NseFoStatus != Constants.TradeStatus.None)
                    lstIndexes.Add("Derivative");
            }
            else
            {
                if (Constants.NseCashStatus != Constants.TradeStatus.None && Constants.AppID == Constants.AppIDs.TradeTiger)
                    lstIndexes.Add("Cash");
                if (Constants.BseCashStatus != Constants.TradeStatus.None && Constants.AppID == Constants.AppIDs.TradeTiger)
                    lstIndexes.Add("BSE");
                if (Constants.McxStatus != Constants.TradeStatus.None && Constants.AppID == Constants.AppIDs.TradeTigerForBanking)
                    lstIndexes.Add("Commodity");
                if (Constants.CurrencyStatus != Constants.TradeStatus.None && Constants.AppID == Constants.AppIDs.TradeTigerForBanking)
                    lstIndexes.Add("Currency");

                if (Constants.NseFoStatus != Constants.TradeStatus.None)
                    lstIndexes.Add("Derivative");
            }
            cmbMarSeg.ItemsSource = lstIndexes;
            vm.Exchange = lstIndexes.FirstOrDefault();
        }
        /// <summary>
        /// Raise the OnOpenHitMapSettings event
        /// </summary>
        /// <param name="e"></param>
        void RaiseOnClick(NewHitMap e)
        {
            if (OnOpenHitMapSettings != null)
            {
                OnOpenHitMapSettings(e);
            }
        }
        /// <summary>
        /// To add items in the grid while loading the layoutsettings
        /// </summary>
        /// <param name="objTemp"></param>
        public void AddItemsInHitmapForLayout(HeatMapTemplate objTemp)
        {
            try
            {
                isLayout = true;
                serObj = objTemp;
                if (Constants.AppID == Constants.AppIDs.TradeTigerForBanking)
                {
                    int i = objTemp.lstSerMKT.RemoveAll(mf => mf.Segment != "Commodity" && mf.Segment != "Currency");
                }
                else if (Constants.AppID == Constants.AppIDs.TradeTiger)
                {
                    int i = objTemp.lstSerMKT.RemoveAll(mf => mf.Segment == "Commodity" || mf.Segment == "Currency");
                }

                foreach (var item in cmbMarSeg.Items)
                {
                    if (item.ToString() == serObj.exchange)
                    {
                        vm.Exchange = serObj.exchange;
                        cmbMarSeg.SelectedItem = item;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, string.Concat("NewHitmap_AddItemsInHitmap-> ", ex.ToString()));
            }
        }
        /// <summary>
        /// To add items from market watch
        /// </summary>
        /// <param name="marketWatchControl"></param>
        public void AddItemsInHitmap(MarketWatchControl marketWatchControl)
        {
            try
            {
                foreach (Tick tk in marketWatchControl.marketWatchItems)
                {
                    HeatMap ordMB = new HeatMap();
                    ordMB.Script = tk.ScripName;
                    ordMB.Exc_Code = tk.ExchCode;
                    ordMB.Token = tk.ScripCode;
                    ordMB.percentChange = tk.PerChange;
                    ordMB.TradedPrice = tk.LTPrice;
                    ordMB.ColorSetter = ColorSet(ordMB.percentChange);
                    ordMB.ViewModel = this.DataContext as NewHitMapVM;
                    lstMap.Add(ordMB);
                }

                ICollectionView dataView = CollectionViewSource.GetDefaultView(lstMap);
                dataView.SortDescriptions.Add(new SortDescription("Token", ListSortDirection.Descending));
                dtgrid.ItemsSource = dataView;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, string.Concat("NewHitmap_AddItemsInHitmap-> ", ex.ToString()));
            }
        }

        /// <summary>
        /// To add items from given list
        /// </summary>
        /// <param name="marketWatchItems"></param>
        public void AddItemsInHitmap(List<MarketWatchItem> marketWatchItems)
        {
            if (marketWatchItems == null)
            {
                marketWatchItems = new List<MarketWatchItem>();
            }
            GeneralEvents.Reference.LogUserActivity(this, "AddItemsinHeatmap hit the point count : " + marketWatchItems.Count.ToString());
            bool status = ThreadPool.QueueUserWorkItem(new WaitCallback(AddItemsInHistMap), marketWatchItems);
        }

        /// <summary>
        /// Runs on a thread-pool thread and holds objSyncContext while Dispatcher.Invoke blocks
        /// until the UI-thread rebuild finishes. It lists the current tiles, unsubscribes them,
        /// clears lstMap, filters the new items for the app, builds one tile per item, queues a
        /// sort and subscribes the new items. Because the lock is held throughout, the queued
        /// SortTradePrice and the timer loop wait until the rebuild is done.
        /// </summary>
        private void AddItemsInHistMap(object e)
        {
            List<MarketWatchItem> marketWatchItems = e as List<MarketWatchItem>;
            try
            {
                lock (objSyncContext)
                {
                    this.Dispatcher.Invoke(new Action(delegate
                    {
                        GeneralEvents.Reference.LogUserActivity(this, "Start lock in Addingitemsinhistmap. items points : " + marketWatchItems.Count.ToString());
                        if (marketWatchItems == null)
                        {
                            return;
                        }
                        // Only code and exchange are copied, which is all the subscription handler
                        // receives for unsubscribing; with no tiles, no unsubscribe call is made.
                        List<MarketWatchItem> subscribedItems = (from HeatMap mktitem in lstMap
                                                                 select new MarketWatchItem
                                                                 {
                                                                     ScripCode = mktitem.Token,
                                                                     Exchange = mktitem.Exc_Code
                                                                 }).ToList();

                        if (OnScripSubscription != null)
                        {
                            if (subscribedItems.Count > 0)
                            {
                                List<MarketWatchItem> mktWatchItems = OnScripSubscription(subscribedItems, false);
                            }
                        }
                        lstMap.Clear();

                        if (Constants.AppID == Constants.AppIDs.TradeTigerForBanking)
                        {
                            // MX and MC are the exchange codes btnShow_Click gives commodity and
                            // currency items, so banking keeps only those and TradeTiger removes
                            // them; other apps keep everything.
                            int i = marketWatchItems.RemoveAll(mf => mf.Exchange != "MX" && mf.Exchange != "MC");
                        }
                        else if (Constants.AppID == Constants.AppIDs.TradeTiger)
                        {
                            int i = marketWatchItems.RemoveAll(mf => mf.Exchange == "MX" || mf.Exchange == "MC");
                        }

                        // On a rebuild of a map that is already bound, the grid is detached and
                        // the downloading text is shown until SortTradePrice binds the new view;
                        // the first build shows no such text.
                        if (dtgrid.ItemsSource != null)
                        {
                            ICollectionView dataView = dtgrid.ItemsSource as ICollectionView;
                            if (dataView != null)
                            {
                                dataView.SortDescriptions.Clear();
                            }
                            dtgrid.ItemsSource = null;
                            tbDownloading.Visibility = Visibility.Visible;
                        }

                        var a = this.DataContext as NewHitMapVM;
                        // The sort text is read now, on the UI thread, because the queued sort
                        // runs later on a pool thread where it cannot read the combo.
                        String strSelIndex = cmbSort.Text;
                        foreach (MarketWatchItem item in marketWatchItems)
                        {
                            HeatMap ordMB = new HeatMap();
                            ordMB.Script = item.Description;
                            ordMB.Exc_Code = item.Exchange;
                            ordMB.Token = item.ScripCode;
                            ordMB.ColorSetter = ColorSet(ordMB.percentChange);
                            ordMB.ViewModel = a;
                            lstMap.Add(ordMB);
                        }

                        // The delay in SortTradePrice depends on lstMap.Count; when it is read
                        // after this rebuild and the map holds 120 tiles, 120 / 50 = 2 gives 500
                        // ms, while 30 tiles gives 0, raised to 1, so 250 ms.
                        bool status = ThreadPool.QueueUserWorkItem(new WaitCallback(SortTradePrice), strSelIndex);
                        List<MarketWatchItem> lstMatket = marketWatchItems.Join(MarketData.IndexValues,
                                                                                x => x.ScripCode,
                                                                                y => y.Key,
                                                                                (a1, b1) => a1).ToList();

                        // For "- All -" with a visible toolbar, only items whose ScripCode is a
                        // key in MarketData.IndexValues are subscribed. In every other case the
                        // full list is subscribed, and the returned list prunes the tiles.
                        if (cmbIndex.Text == "- All -" && rdToolBar.ActualHeight > 0)
                        {
                            if (OnScripSubscription != null)
                            {
                                SubcribedAddItemsInHitmap(OnScripSubscription(lstMatket, true));
                            }
                        }
                        else if (OnScripSubscription != null)
                        {
                            SubcribedAddItemsInHitmap(OnScripSubscription(marketWatchItems, true));
                        }
                    }));
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, string.Concat("NewHitmap_AddItemsInHitMap(List<MarketWatchItem>)-> ", ex.ToString()));
            }
        }

        /// <summary>
        /// To get market watch items from grid
        /// </summary>
        /// <returns></returns>
        public List<MarketWatchItem> GetHeatMapMktItems()
        {
            HeatMapList mktItems = this.lstMap;
            return (from HeatMap mktItem in mktItems
                    select new MarketWatchItem
                    {
                        ScripCode = mktItem.Token,
                        Exchange = mktItem.Exc_Code
                    }).ToList<MarketWatchItem>();
        }
        /// <summary>
        /// To remove the items which are not in the subscribed list
        /// </summary>
        /// <param name="newList"></param>
        public void SubcribedAddItemsInHitmap(List<MarketWatchItem> newList)
        {
            try
            {
                if (cmbIndex.Text != "- All -")
                {
                    for (int i = 0; i < lstMap.Count; i++)
                    {
                        if (newList.FirstOrDefault(p => p.Exchange == lstMap[i].Exc_Code
                            && p.ScripCode == lstMap[i].Token) == null)
                        {
                            lstMap.RemoveAt(i);
                            i--;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.LogError(this, string.Concat("NewHitmap_SubscribeAddItemsInHitmap-> ", e.ToString()));
            }
        }

        #region WatchListMethods
        /// <summary>
        /// To Serialize/Save hit map
        /// </summary>
        /// <param name="toolwndName"></param>
        /// <param name="title"></param>
        /// <param name="filepath"></param>
        public void SerializeObjects(string toolwndName, string title, string filepath)
        {
            List<MarketWatchItem> lstSerMkt = new List<MarketWatchItem>();
            HeatMapList mktItems = this.lstMap;
            lstSerMkt = (from HeatMap mktItem in mktItems
                         select new MarketWatchItem
                         {
                             Exchange = mktItem.Exc_Code,
                             ScripCode = mktItem.Token,
                             Description = mktItem.Script
                         }).ToList();

            HeatMapTemplate objHeatMapTemplate = new HeatMapTemplate(title, toolwndName, cmbMarSeg.Text, cmbIndex.Text, cmbSort.Text, filepath, lstSerMkt, this.gridLen);
            WatchListMethod.SerializeObjects(objHeatMapTemplate, filepath);
        }

        /// <summary>
        /// To serialize Heat map settings
        /// </summary>
        /// <param name="fileName"></param>
        public void SerializeHMSettings(string fileName)
        {
            try
            {
                string strFileName = string.Empty;
                if (!fileName.Contains(".aws"))
                {
                    strFileName = string.Concat(fileName, ".aws");
                }
                else
                {
                    strFileName = fileName;
                }
                using (Stream stream = File.Open(strFileName, FileMode.Create, FileAccess.Write))
                {
                    new BinaryFormatter().Serialize(stream, this);
                }
            }
            catch (ArgumentNullException e)
            {
                GeneralEvents.Reference.LogError(this, e.ToString());
            }
            catch (System.Runtime.Serialization.SerializationException e)
            {
                GeneralEvents.Reference.LogError(this, e.ToString());
            }
            catch (System.Security.SecurityException e)
            {
                GeneralEvents.Reference.LogError(this, e.ToString());
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.LogError(this, e.ToString());
            }
        }

        #endregion
        #region SortMethods
        /// <summary>
        /// Sleeps 250 ms for each full 50 tiles, at least once, then takes objSyncContext and does
        /// its work on the UI thread at Background priority, after pending input and rendering. It
        /// recolours the tiles by sort index, sorts the default view of lstMap and rebinds the grid
        /// and legend.
        /// </summary>
        void SortTradePrice(object Sort)
        {
            int testDelay = lstMap.Count / 50;
            if (testDelay == 0)
            {
                testDelay = 1;
            }
            Thread.Sleep(250 * (testDelay));
            object lockObj = objSyncContext;
            lock (lockObj)
            {
                this.Dispatcher.Invoke(DispatcherPriority.Background, new ThreadStart(delegate
                {
                    try
                    {
                        // Every option ends up sorting by Token. The options differ only in
                        // direction: "Custom" sorts ascending and every other value, including "By
                        // Change%" and "By Time", sorts descending.
                        string sIndex;
                        if (!object.Equals(Sort, "By Change%"))
                        {
                            sIndex = "Token";
                        }
                        else
                        {
                            sIndex = "Token";
                        }
                        string descriptor = sIndex;

                        if (object.Equals(Sort, "By Change%"))
                        {
                            descriptor = "Token";
                        }
                        else if (object.Equals(Sort, "Custom"))
                        {
                            descriptor = "Token";
                        }
                        else
                        {
                            descriptor = "Token";
                        }

                        HeatMapList heatMAPList = new HeatMapList();
                        foreach (HeatMap map in lstMap)
                        {
                            heatMAPList.Add(map);
                        }

                        // Sort index 0 colours each tile by percentChange and 1 by
                        // ChangeAverageTradePercentage; 2 leaves the colours as they are.
                        for (int i = 0; i < heatMAPList.Count; i++)
                        {
                            if (SelecetdSortIndex == 0)
                            {
                                lstMap[i].ColorSetter = ColorSet(lstMap[i].percentChange);
                            }
                            else if (SelecetdSortIndex == 1)
                            {
                                lstMap[i].ColorSetter = ColorSet(lstMap[i].ChangeAverageTradePercentage);
                            }
                        }

                        // This is the same default view that AddItemsInHitmap and
                        // cmbSort_SelectionChanged modify, so clearing it here removes any sort
                        // they added.
                        ICollectionView dataView = CollectionViewSource.GetDefaultView(lstMap);

                        dataView.SortDescriptions.Clear();
                        dataView.SortDescriptions.Add(new SortDescription(descriptor, (object.Equals(Sort, "By Change%") || !object.Equals(Sort, "Custom")) ? ListSortDirection.Descending : ListSortDirection.Ascending));

                        tbDownloading.Visibility = Visibility.Collapsed;
                        // Setting null first makes the grid rebuild its items even when the same
                        // view object is assigned again.
                        dtgrid.ItemsSource = null;
                        dtgrid.ItemsSource = dataView;

                        // The legend changes only for sort index 0 or 1; "Custom" keeps the legend
                        // already shown.
                        if (SelecetdSortIndex == 0)
                        {
                            dtInfo.ItemsSource = Constants.ImagesColors;
                        }
                        else if (SelecetdSortIndex == 1)
                        {
                            dtInfo.ItemsSource = Constants.ConditionsColors;
                        }
                    }

                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.LogError(this, string.Concat("SortTradePrice", ex.ToString()));
                    }
                }));
            }
        }

        #endregion

        /// <summary>
        /// Opens the settings window as a modal dialog owned by the main window and blocks until
        /// the dialog closes.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            HeatMapSettings settings = new HeatMapSettings(this);
            settings.Owner = Global.Utility.WPFParent;
            bool? result = settings.ShowDialog();
        }
        /// <summary>
        /// Ctrl plus the wheel moves the zoom slider by 3. The bound is checked on vm.Width before
        /// the step, so a width of 149 can reach 152 unless the slider limits it. Without Ctrl the
        /// event is left unhandled and the viewer scrolls as usual.
        /// </summary>
        private void ScrollViewer_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (Keyboard.Modifiers == ModifierKeys.Control)
            {
                if (e.Delta > 0)
                {
                    if (vm.Width < 150)
                    {
                        sldZoom.Value = sldZoom.Value + 3;
                    }
                }
                else if (e.Delta < 0)
                {
                    if (vm.Width > 60)
                    {
                        sldZoom.Value = sldZoom.Value - 3;
                    }
                }
            }

        }

        /// <summary>
        /// Needs both a segment and an index. Unless called from Back, it updates the history
        /// first, then builds the item list for the segment and passes it to AddItemsInHitmap, and
        /// finally writes a UAT log entry. Errors are logged and the map stays as it was.
        /// </summary>
        private void btnShow_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (cmbIndex.SelectedItem == null || cmbMarSeg.SelectedItem == null)
                {
                    return;
                }

                // Only the index code of the current item is copied, which is the only field the
                // comparisons below use.
                if (isBack == false)
                {
                    prevSeg = CurrSeg;
                    CurrSeg = cmbMarSeg.Text;
                    prevCurrentItem = new XCashIndexMaster();
                    prevCurrentItem.ExchListIndexCode = currentItem.ExchListIndexCode;

                    currentItem = cmbIndex.SelectedItem as XCashIndexMaster;

                    // The Back state is decided before this call's push. An empty history disables
                    // Back, as does one entry when the index is unchanged; any other state enables
                    // it. The first Show therefore leaves Back disabled, and a second Show with a
                    // different index enables it.
                    if (stIndexList.Count == 0)
                    {
                        btnBack.IsEnabled = false;
                    }
                    else if (stIndexList.Count == 1 && currentItem != null && currentItem.ExchListIndexCode == prevCurrentItem.ExchListIndexCode)
                    {
                        btnBack.IsEnabled = false;
                    }
                    else
                    {
                        btnBack.IsEnabled = true;
                    }

                    if (currentItem != null)
                    {
                        // A pair is pushed when the index code or the segment changes, or when the
                        // history is empty. Example: showing Cash and the same index twice pushes
                        // once.
                        if (currentItem.ExchListIndexCode != prevCurrentItem.ExchListIndexCode || (CurrSeg != prevSeg || stIndexList.Count == 0))
                        {
                            stIndexList.Push(new Tuple<String, XCashIndexMaster>(CurrSeg, currentItem));
                        }
                        vm.IndexName = currentItem;
                    }
                }

                // For Cash and BSE, the index token becomes a MarketWatchItem for the index
                // itself, and GetIndexCode gives it the index name so it can be added as a tile
                // below.
                if (cmbMarSeg.Text == "Cash" || cmbMarSeg.Text == "BSE")
                {
                    Dictionary<string, CashScripMaster> objHMScripMaster = null;

                    if (cmbMarSeg.SelectedItem != null)
                    {
                        XCashIndexMaster cm = cmbIndex.SelectedItem as XCashIndexMaster;
                        if (cm != null)
                        {
                            string strCode = cm.IndexToken;

                            MarketWatchItem mkt = new MarketWatchItem();
                            mkt.ScripCode = strCode;
                            mkt.Exchange = Global.Utility.GetExchangeEnumByString(cmbMarSeg.Text);
                            mktItemClicked = mkt;
                            GetIndexCode();

                            if (cmbMarSeg.Text == "Cash")
                            {
                                try
                                {
                                    // "- All -" shows the indexes themselves, one tile per index
                                    // master entry with IndexType "Y". The scrip master stays null
                                    // in that case, so this list is the one passed on.
                                    if (cmbIndex.Text == "- All -")
                                    {
                                        scripList = new List<MarketWatchItem>();
                                        foreach (var item in MarketData.NCIndexMaster)
                                        {
                                            if (item.Value.IndexType == "Y")
                                            {
                                                scripList.Add(new MarketWatchItem() { ScripCode = item.Key, Segment = "-2", Description = item.Value.IndexName, Exchange = "NC" });
                                            }
                                        }
                                    }
                                    else
                                    {
                                        objHMScripMaster = MarketData.NCScripmaster;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    GeneralEvents.Reference.LogError(this, "Pelralix.TradeTiger.MarketWatch-NewHitMap-btnShow_Click-NC-" + ex.ToString());
                                }
                            }
                            else if (cmbMarSeg.Text == "BSE")
                            {
                                try
                                {
                                    if (cmbIndex.Text == "- All -")
                                    {
                                        scripList = new List<MarketWatchItem>();
                                        foreach (var item in MarketData.BCIndexMaster)
                                        {
                                            if (item.Value.IndexType == "Y")
                                            {
                                                scripList.Add(new MarketWatchItem() { ScripCode = item.Key, Segment = "-3", Description = item.Value.IndexName, Exchange = "BC" });
                                            }
                                        }
                                    }
                                    else
                                    {
                                        objHMScripMaster = MarketData.BCScripmaster;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    GeneralEvents.Reference.LogError(this, "Pelralix.TradeTiger.MarketWatch-btnShow_Click-BC-" + ex.ToString());
                                }
                            }
                            else
                            {
                                objHMScripMaster = new Dictionary<string, CashScripMaster>();
                            }
                            if (objHMScripMaster != null)
                            {
                                if (objHMScripMaster.Values.Count != 0)
                                {
                                    // Keeps scrips whose comma-separated IndexList has an entry
                                    // exactly equal to the index token, sorted by ScripName.
                                    // Example: IndexList "X,Y" matches token "Y" but not "X,Y".
                                    scripList = (from m in objHMScripMaster.Values.Where(x => x.IndexList.Split(Constants.Comma.ToCharArray()).Contains(strCode))
                                                 orderby m.ScripName
                                                 select new MarketWatchItem
                                                 {
                                                     Description = m.ScripName,
                                                     Exchange = m.Exchange,
                                                     ScripCode = m.ScripCode
                                                 }).ToList();
                                }
                            }
                            // The index tile is appended only when the name found by GetIndexCode
                            // equals the index text after trimming. Any error here is logged, and
                            // the list is then shown without the index tile.
                            if (cmbIndex.Text != "- All -")
                            {
                                try
                                {
                                    if (mktItemClicked.Description.Trim() == cmbIndex.Text.Trim())
                                    {
                                        scripList.Add(mktItemClicked);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    GeneralEvents.Reference.LogError(this, "Pelralix.TradeTiger.MarkerWatch-btnShow_Click-" + ex.ToString());
                                }
                            }
                            AddItemsInHitmap(scripList);
                        }
                    }
                }
                /// Commodity and currency.
                if (cmbMarSeg.Text == "Commodity" || cmbMarSeg.Text == "Currency")
                {
                    // Commodity: every MX scrip whose name contains any of the listed commodity
                    // names, ignoring case, except CE and PE instruments. Names that overlap can
                    // match the same scrip twice, so the list is de-duplicated with
                    // MarketWatchItem as the equality comparer.
                    if (cmbMarSeg.Text == "Commodity")
                    {
                        List<MarketWatchItem> lstCommItems = new List<MarketWatchItem>();
                        string[] arrScripNames = Global.Utility.GetCommodityNames(cmbIndex.Text);
                        for (int i = 0; i < arrScripNames.Length; i++)
                        {
                            string scripName = arrScripNames[i];
                            List<MarketWatchItem> lstItems = (from m in MarketData.MXScripmaster.Values.Where(x => x.ScripName.Contains(scripName, StringComparison.OrdinalIgnoreCase) && x.InstrumentType != "CE" && x.InstrumentType != "PE")
                                                              select new MarketWatchItem
                                                              {
                                                                  Segment = "Commodity",
                                                                  Description = m.ScripName,
                                                                  ScripCode = m.ScripCode,
                                                                  Exchange = "MX"
                                                              }).ToList();
                            lstCommItems.AddRange(lstItems);
                        }
                        List<MarketWatchItem> lstDistinct = lstCommItems.Distinct(new MarketWatchItem()).ToList();
                        AddItemsInHitmap(lstDistinct);
                    }
                    else if (cmbMarSeg.Text == "Currency")
                    {
                        // Currency: reads a name dictionary from
                        // ScripMasterFolderPath\HeatMap\Currency\Currency.ssmd through
                        // ScripNameListBinder, looks up the names for the index text and adds
                        // every NX scrip whose name contains one of them, ignoring case. A missing
                        // file or key throws, and the outer catch logs it, leaving the map
                        // unchanged.
                        string strHMScripMasterPath = string.Concat(new string[] { FoldersPath.Reference.ScripMasterFolderPath, "\\HeatMap\\", cmbMarSeg.Text, "\\", cmbMarSeg.Text, ".ssmd" });
                        Dictionary<string, List<string>> dicScripNames = null;
                        using (Stream stream = File.Open(strHMScripMasterPath, FileMode.Open, FileAccess.Read))
                        {
                            BinaryFormatter formatter = new BinaryFormatter { Binder = new ScripNameListBinder() };
                            dicScripNames = (Dictionary<string, List<string>>)formatter.Deserialize(stream);
                            stream.Close();
                        }
                        List<MarketWatchItem> lstCurrItems = new List<MarketWatchItem>();
                        foreach (string scripName in dicScripNames[cmbIndex.Text])
                        {
                            List<MarketWatchItem> lstItems = (from m in MarketData.NXScripmaster.Values.Where(x => x.ScripName.Contains(scripName, StringComparison.OrdinalIgnoreCase))
                                                              select new MarketWatchItem
                                                              {
                                                                  Segment = "Currency",
                                                                  Description = m.ScripName,
                                                                  ScripCode = m.ScripCode,
                                                                  Exchange = "MC"
                                                              }).ToList();
                            lstCurrItems.AddRange(lstItems);
                        }
                        List<MarketWatchItem> lstDistinct = lstCurrItems.Distinct(new MarketWatchItem()).ToList();
                        AddItemsInHitmap(lstDistinct);
                    }
                }
                /// Derivative
                if (cmbMarSeg.Text == "Derivative")
                {
                    // A null result, from an unknown index or a caught error, is shown by
                    // AddItemsInHitmap as an empty map.
                    List<MarketWatchItem> lstDerItems = GetScripForDer(cmbIndex.Text);
                    AddItemsInHitmap(lstDerItems);
                }

                // With a visible toolbar the log records the segment and index. Otherwise it
                // records scripList, which is only set by Cash and BSE shows and so can hold an
                // earlier list for other segments.
                if (rdToolBar.Height.Value > 0)
                {
                    Global.UAT.UATHeatMap objUat = new Global.UAT.UATHeatMap();
                    objUat.Exchange = cmbMarSeg.Text;
                    objUat.Index = cmbIndex.Text;
                    Global.UAT.UATLogger.Log(objUat);
                }
                else
                {
                    Global.UAT.UATHeatMap objUat = new Global.UAT.UATHeatMap();
                    objUat.lstMKTItems = Global.Utility.GetMktWatchItemInfo(scripList);
                    Global.UAT.UATLogger.Log(objUat);
                }
            }

            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, string.Concat("NewHitmap_ButtonShowClick-> ", ex.ToString()));
            }
        }
        /// <summary>
        /// To get the index code and name
        /// </summary>
        private void GetIndexCode()
        {
            try
            {
                if (lstTotalIndices != null)
                {
                    IndexCodeName icodename = lstTotalIndices.FirstOrDefault(IsIndexFound);
                    if (icodename != null)
                    {
                        mktItemClicked.Description = icodename.IndexName;
                    }
                    else
                    {
                        mktItemClicked.Description = string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, ex.ToString());
            }

        }

        /// <summary>
        /// Matches against the index item being shown or double-clicked.
        /// </summary>
        private bool IsIndexFound(IndexCodeName index)
        {
            return index.IndexCode == mktItemClicked.ScripCode;
        }

        /// <summary>
        /// Matches against the last tile clicked; ContextMenu_Opened uses it to tell index tiles
        /// from scrip tiles.
        /// </summary>
        private bool IsItemFound(IndexCodeName index)
        {
            return index.IndexCode == mktWatchItem.ScripCode;
        }

        /// <summary>
        /// Copies the tile into the shared mktWatchItem. WPF raises this event with ClickCount 1
        /// and then 2 for a double click, so a double click raises OnClick first and then takes the
        /// double-click path. That path raises OnDoubleClick with the tile and its index name, then
        /// switches to BSE for BC tiles or Cash for NC tiles. If some index's IndexToken equals the
        /// tile code, it selects that index and shows its members; other tiles change nothing more.
        /// </summary>
        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Border brd = sender as Border;
                if (brd == null)
                {
                    return;
                }
                hmSelected = brd.DataContext as HeatMap;
                if (hmSelected == null)
                {
                    return;
                }

                mktWatchItem.ScripCode = hmSelected.Token;
                mktWatchItem.Description = hmSelected.Script;
                mktWatchItem.Exchange = hmSelected.Exc_Code;

                if (e.ClickCount == 1 && OnClick != null)
                {
                    OnClick(new MarketWatchItem { Exchange = mktWatchItem.Exchange, ScripCode = mktWatchItem.ScripCode });
                }
                else if (e.ClickCount == 2)
                {
                    mktItemClicked = new MarketWatchItem();
                    mktItemClicked.Exchange = mktWatchItem.Exchange;
                    mktItemClicked.ScripCode = mktWatchItem.ScripCode;
                    GetIndexCode();

                    OnDoubleClick(mktItemClicked);

                    string indextoken = string.Empty;
                    if (mktWatchItem != null && mktWatchItem.Exchange == "BC")
                    {
                        if (cmbMarSeg != null)
                        {
                            cmbMarSeg.SelectedIndex = 1;
                        }
                    }
                    else if (mktWatchItem != null && mktWatchItem.Exchange == "NC" && cmbMarSeg != null)
                    {
                        cmbMarSeg.SelectedIndex = 0;
                    }

                    foreach (var item in cmbIndex.Items)
                    {
                        indextoken = ((XCashIndexMaster)item).IndexToken;

                        if (!string.IsNullOrEmpty(indextoken) && !string.IsNullOrEmpty(mktWatchItem.ScripCode))
                        {
                            if (indextoken == mktWatchItem.ScripCode)
                            {
                                cmbIndex.SelectedItem = item;
                                btnShow_Click(null, null);
                                return;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, string.Concat("NewHitmap_MarketWatchControl_Click-> ", ex.ToString()));
            }
        }

        /// <summary>
        /// To raise Buy Sell events
        /// </summary>
        /// <param name="e"></param>
        /// <param name="IsSellAgMrgn"></param>
        private void RaiseBuySellEvents(Constants.OrderTradeType e, bool IsSellAgMrgn = false)
        {
            try
            {
                if (hmSelected != null)
                {
                    IOrder objIOrder = OrderFactory.GetOrderObject(Global.Utility.GetExchangeByCode(mktWatchItem.Exchange), AdvOrderType.None, null, ProductType.Normal);
                    objIOrder.BuySell = e == Constants.OrderTradeType.B ? BuySellType.Buy : BuySellType.Sell;
                    objIOrder.ScripName = mktWatchItem.Description;
                    objIOrder.IsSAM = IsSellAgMrgn;
                    objIOrder.BuySell = e == Constants.OrderTradeType.B ? BuySellType.Buy : BuySellType.Sell;
                    OnBuySellClick(objIOrder);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, string.Concat("NewHitmap_RaiseBuySell-> ", ex.ToString()));
            }
        }

        private void mnuBuyHM_Click(object sender, RoutedEventArgs e)
        {
            RaiseBuySellEvents(Constants.OrderTradeType.B, false);
        }

        private void nmuSellHM_Click(object sender, RoutedEventArgs e)
        {
            RaiseBuySellEvents(Constants.OrderTradeType.S, false);
        }

        private void mnuSellAgMrgnHM_Click(object sender, RoutedEventArgs e)
        {
            RaiseBuySellEvents(Constants.OrderTradeType.SAM, true);
        }

        /// <summary>
        /// Raises the same event as a single click, for the last tile clicked.
        /// </summary>
        private void mnuShMrktDpthHM_Click(object sender, RoutedEventArgs e)
        {
            OnClick(new MarketWatchItem { Exchange = mktWatchItem.Exchange, ScripCode = mktWatchItem.ScripCode });
        }

        /// <summary>
        /// Raises the same event as a double click, but with only the code and exchange, so no
        /// index name is sent.
        /// </summary>
        private void mnuShChrtHM_Click(object sender, RoutedEventArgs e)
        {
            OnDoubleClick(new MarketWatchItem { Exchange = mktWatchItem.Exchange, ScripCode = mktWatchItem.ScripCode });
        }

        /// <summary>
        /// Sends the last tile clicked, as code and exchange only, with an empty title.
        /// </summary>
        private void mnuAd2MktWtchHM_Click(object sender, RoutedEventArgs e)
        {
            List<MarketWatchItem> lstSerMkt = new List<MarketWatchItem>();
            lstSerMkt.Add(new MarketWatchItem { Exchange = mktWatchItem.Exchange, ScripCode = mktWatchItem.ScripCode });
            OnAddToMktWatchClick("", lstSerMkt);
        }

        /// <summary>
        /// Sends every tile in lstMap order, passed through GetMktWatchItemInfo, with the title "-
        /// All -".
        /// </summary>
        private void mnuAdall2MktWtchHM_Click(object sender, RoutedEventArgs e)
        {
            HeatMapList mktItems = this.lstMap;
            List<MarketWatchItem> lstSerMkt = Global.Utility.GetMktWatchItemInfo(mktItems.Select(x => new MarketWatchItem { Exchange = x.Exc_Code, ScripCode = x.Token }).ToList());
            OnAddToMktWatchClick("- All -", lstSerMkt);
        }

        /// <summary>
        /// Only records the tile under the pointer without raising events, so the context menu that
        /// opens next acts on this tile.
        /// </summary>
        private void Border_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            Border brd = sender as Border;
            if (brd == null)
            {
                return;
            }

            hmSelected = brd.DataContext as HeatMap;
            if (hmSelected != null)
            {
                mktWatchItem.ScripCode = hmSelected.Token;
                mktWatchItem.Description = hmSelected.Script;
                mktWatchItem.Exchange = hmSelected.Exc_Code;
            }
        }

        /// <summary>
        /// The timer thread stops after its current sleep, and RebindGrid no longer reaches this
        /// map. Subscriptions and event handlers are left as they are.
        /// </summary>
        public void Dispose()
        {
            isDisposed = true;
            bool status = HitMapList.Remove(this);
        }

        /// <summary>
        /// Selecting a segment empties vm.combolist and picks the first index. The Back flags are
        /// reset only when the history is empty.
        /// </summary>
        private void cmbMarSeg_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            vm.combolist.Clear();
            cmbIndex.SelectedIndex = 0;
            if (stIndexList.Count == 0)
            {
                isBack = false;
                btnBack.IsEnabled = false;
            }
        }

        /// <summary>
        /// SelecetdSortIndex is stored before the sort is queued, because SortTradePrice and
        /// RebindGrid read it. "Custom" clears the view's sort at once on the UI thread, and the
        /// queued sort then adds Token ascending. Nothing is queued until both a segment and an
        /// index are selected.
        /// </summary>
        private void cmbSort_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                SelecetdSortIndex = cmbSort.SelectedIndex;
                if (cmbIndex.SelectedItem != null && cmbMarSeg.SelectedItem != null) // Add condition as per index and Segments
                {
                    if (cmbSort.SelectedIndex == 2)
                    {
                        CollectionViewSource.GetDefaultView(lstMap).SortDescriptions.Clear();
                    }
                    bool status = ThreadPool.QueueUserWorkItem(new WaitCallback(SortTradePrice), cmbSort.SelectedItem);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, string.Concat("NewHitmap_CmbSortChange-> ", ex.ToString()));
            }
        }
        /// <summary>
        /// When the last tile clicked is an index listed in lstTotalIndices, the first three menu
        /// items are disabled and the others are left alone. Otherwise item 2 is disabled for an
        /// expired NF contract and is collapsed for the banking app, for Commodity or Currency, or
        /// for MX and MC tiles. The items are found by position, so their order in the menu
        /// matters.
        /// </summary>
        private void ContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            try
            {
                ContextMenu _sender = sender as ContextMenu;
                if (_sender == null || _sender.Items == null)
                {
                    return;
                }

                #region ContextMenu for HeatMap
                if (hmSelected != null)
                {
                    if (lstTotalIndices.Any(IsItemFound))
                    {
                        MenuItem mItem = _sender.Items.GetItemAt(0) as MenuItem;
                        if (mItem != null)
                            mItem.IsEnabled = false;
                        mItem = _sender.Items.GetItemAt(1) as MenuItem;
                        if (mItem != null)
                            mItem.IsEnabled = false;
                        mItem = _sender.Items.GetItemAt(2) as MenuItem;
                        if (mItem != null)
                            mItem.IsEnabled = false;
                        return;
                    }
                }
                MenuItem menuItem = _sender.Items.GetItemAt(2) as MenuItem;
                if (menuItem != null)
                {
                    if (hmSelected != null)
                    {
                        if (hmSelected.Exc_Code == "NF")
                        {
                            if (Global.Utility.IsOptionExpired(hmSelected.Exc_Code, hmSelected.Token))
                            {
                                menuItem.IsEnabled = false;
                            }
                        }
                    }
                    if (Constants.AppID == Constants.AppIDs.TradeTigerForBanking)
                    {
                        menuItem.Visibility = Visibility.Collapsed;
                    }
                    else if (cmbMarSeg.SelectedItem == (object)"Commodity"
                        || cmbMarSeg.SelectedItem == (object)"Currency"
                        || mktWatchItem.Exchange == "MX"
                        || mktWatchItem.Exchange == "MC")
                    {
                        menuItem.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        menuItem.Visibility = Visibility.Visible;
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, string.Concat("NewHitmap_ContextMenuOpened-> ", ex.ToString()));
            }
        }

        /// <summary>
        /// The first change from 0 is skipped, so the value set while the slider starts up does not
        /// resize the tiles. After that the font size follows the width, so a width of 120 gives
        /// 12.
        /// </summary>
        private void sldZoom_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                if (e.OldValue == 0)
                {
                    return;
                }

                vm.Width = Convert.ToSingle(e.NewValue);
                vm.FontSize = vm.Width / 10f;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, ex.ToString());
            }
        }


        /// <summary>
        /// Pops the top pair. If that pair is the one on screen (same segment and index code), it
        /// pops again to reach the pair before it. It then selects that segment and index, calls
        /// Show with isBack set so nothing is pushed, and makes the pair current. Example: with
        /// [Cash/A, Cash/B] and B shown, it pops B, then pops A and shows A. The empty stack gets A
        /// pushed back as its base and Back is disabled. A second pop on an empty stack throws, and
        /// the catch logs it.
        /// </summary>
        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                XCashIndexMaster prevIndex = null;
                Tuple<string, XCashIndexMaster> tupelObj = null;
                string Seg = string.Empty;

                if (stIndexList.Count > 0)
                {
                    tupelObj = stIndexList.Pop();
                    if (tupelObj.Item1 == CurrSeg)
                    {
                        if (tupelObj.Item2.ExchListIndexCode == currentItem.ExchListIndexCode)
                        {
                            tupelObj = stIndexList.Pop();
                        }
                    }

                    prevIndex = tupelObj.Item2;
                    Seg = tupelObj.Item1;

                    foreach (var item in cmbMarSeg.Items)
                    {
                        if (item.ToString() == Seg)
                        {
                            vm.Exchange = Seg;
                            cmbMarSeg.SelectedItem = item;
                            break;
                        }
                    }

                    foreach (var item in cmbIndex.Items)
                    {
                        if (((XCashIndexMaster)item).ExchListIndexCode == (prevIndex.ExchListIndexCode))
                        {
                            // The "- All -" entry is never selected here, so returning to it keeps
                            // the index that the segment change picked.
                            if (((XCashIndexMaster)item).ExchListIndexCode != "- All -")
                            {
                                cmbIndex.SelectedItem = item;
                                cmbMarSeg.SelectedValue = Seg;
                            }
                        }
                    }

                    isBack = true;
                    btnShow_Click(null, null);
                    isBack = false;

                    currentItem = prevIndex;
                    CurrSeg = Seg;

                    if (stIndexList.Count == 0)
                    {
                        stIndexList.Push(new Tuple<string, XCashIndexMaster>(Seg, currentItem));
                        isBack = false;
                        btnBack.IsEnabled = false;
                    }
                }
                else
                {
                    btnBack.IsEnabled = false;
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, ex.ToString());
            }
        }

        private void tvConditions_MouseUp(object sender, MouseButtonEventArgs e)
        {

        }

        private void Popup_Initialized(object sender, EventArgs e)
        {
            // Keeps the popup reference that cmbIndex_DropDownOpened reads.
            Popup = (Popup)sender;
        }

        private void tvConditions_Initialized(object sender, EventArgs e)
        {
            // Keeps the tree reference that tvConditions_MouseLeftButtonUp reads.
            tvConditions = (TreeView)sender;
        }

        private void tvConditions_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {

        }

        /// <summary>
        /// Copies the item picked in the tree into the index combo and closes its drop-down.
        /// </summary>
        private void tvConditions_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            cmbIndex.SelectedItem = tvConditions.SelectedItem;
            cmbIndex.IsDropDownOpen = false;
        }

        /// <summary>
        /// A negative index is reset to 0, which raises this handler again for the first item. The
        /// view model is then refilled for the selected index; an item that is not an
        /// XCashIndexMaster, or an empty item list, throws and is logged.
        /// </summary>
        private void cmbIndex_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (cmbIndex.SelectedIndex < 0)
                {
                    // for Resetting Popup
                    cmbIndex.SelectedIndex = 0;
                }

                vm.ClearItemList();
                vm.SetIndexCondition((XCashIndexMaster)cmbIndex.Items.GetItemAt(cmbIndex.SelectedIndex));
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, MethodBase.GetCurrentMethod().DeclaringType, ex);
            }
        }

        /// <summary>
        /// Refills the view model for the selected index each time the drop-down opens; the
        /// Popup.IsOpen value is read but not used.
        /// </summary>
        private void cmbIndex_DropDownOpened(object sender, EventArgs e)
        {
            bool isResult = Popup.IsOpen;

            vm.ClearItemList();
            vm.SetIndexCondition((XCashIndexMaster)cmbIndex.Items.GetItemAt(cmbIndex.SelectedIndex));
        }

        /// <summary>
        /// When the drop-down opens, PrevSelecetdSortIndex follows SelecetdSortIndex unless the
        /// current choice is "Custom", so it keeps the last sort choice other than "Custom".
        /// </summary>
        private void cmbSort_DropDownOpened(object sender, EventArgs e)
        {
            try
            {
                if (SelecetdSortIndex != PrevSelecetdSortIndex)
                {
                    if (SelecetdSortIndex != 2)
                    {
                        PrevSelecetdSortIndex = SelecetdSortIndex;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, MethodBase.GetCurrentMethod().DeclaringType, ex);
            }
        }

        #endregion Member Functions
        /// <summary>
        /// To get Derivatives Scrip.
        /// </summary>
        /// <param name="strIndx"></param>
        /// <returns></returns>
        private List<MarketWatchItem> GetScripForDer(string strIndx)
        {
            try
            {
                List<MarketWatchItem> penItem = null;

                if (strIndx == "NIFTY 50" || strIndx == "NIFTY BANK" || strIndx == "NIFTY IT")
                {
                    penItem = new List<MarketWatchItem>();
                    var scripmaster = from scrip in MarketData.NFScripmaster.Values
                                      where scrip.Description == strIndx.Split(' ')[0] && scrip.Instrument == "FUTIDX"
                                      orderby scrip.Name, Convert.ToDateTime(scrip.ExpirationDate), scrip.StrikePrice
                                      select new MarketWatchItem()
                                      {
                                          Segment = Global.Utility.GetExchangeStringByEnum("NF"),
                                          Exchange = "NF",
                                          ScripCode = scrip.ScripCode,
                                          Description = scrip.ScripName
                                      };
                    // Each future is copied into a new item whose Exchange is derived again from
                    // its Segment text.
                    foreach (var item in scripmaster)
                    {
                        MarketWatchItem obj = new MarketWatchItem();
                        obj.Segment = item.Segment;
                        obj.Exchange = Global.Utility.GetExchangeEnumByString(item.Segment);
                        obj.ScripCode = item.ScripCode;
                        obj.Description = item.Description;
                        penItem.Add(obj);
                    }
                }
                else
                {
                    string indexToken = MarketData.FOIndexMaster.Values.Where(x => x.IndexName.ToUpper() == strIndx.ToUpper()).First().IndexCode;
                    var scripOptions = from scop in MarketData.NFScripmaster.Values
                                       where scop.Underlying != null && scop.Underlying.Split(',').Contains(indexToken)
                                       orderby scop.ScripName
                                       select scop;
                    // Count() and the foreach each run the query, so the scrip master is scanned
                    // twice.
                    if (scripOptions.Count() > 0)
                    {
                        penItem = new List<MarketWatchItem>();
                        foreach (var scop in scripOptions)
                        {
                            MarketWatchItem obj = new MarketWatchItem();
                            obj.Segment = Global.Utility.GetExchangeStringByEnum("NF");
                            obj.Exchange = "NF";
                            obj.ScripCode = scop.ScripCode;
                            obj.Description = scop.ScripName;
                            penItem.Add(obj);
                        }
                    }
                }
                return penItem;

            }
            catch (Exception e)
            {
                GeneralEvents.Reference.LogError(this, string.Concat("Pelralix.TradeTiger.MarketWatch-GetScripForDer->", e.ToString()));
                return null;
            }
        }

        /// <summary>
        /// Allows only string collections to be read from the scrip name files
        /// </summary>
        private sealed class ScripNameListBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(string.Concat(typeName, ", ", assemblyName));
                if (type != null && IsAllowed(type))
                {
                    return type;
                }
                throw new SerializationException(string.Concat("Type not allowed: ", typeName));
            }

            private static bool IsAllowed(Type type)
            {
                if (type == typeof(string))
                {
                    return true;
                }
                if (type.IsArray)
                {
                    return IsAllowed(type.GetElementType());
                }
                if (type.IsGenericType && type.Assembly == typeof(object).Assembly && type.Namespace == "System.Collections.Generic")
                {
                    return type.GetGenericArguments().All(IsAllowed);
                }
                return false;
            }
        }
    }
}
