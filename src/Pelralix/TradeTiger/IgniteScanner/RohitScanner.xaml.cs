/*
 * Shows scan results in a DevExpress grid bound to the view model's RSCallWatch and sends scan
 * requests built from the selected signal, indicator and index list to the business object. A
 * request disables the selection controls and runs a background worker that animates the progress
 * bar until a data-ready callback enables them and cancels the worker. On scroll stop, on load and
 * on subscription notices, SubUnSubRows turns the visible rows into the subscription list. A
 * one-second timer can rerun Show on a schedule within NSE hours, and a per-exchange context menu
 * places orders or raises the public events.
 */
namespace Pelralix.TradeTiger.IgniteScanner
{
    #region Using Directives

    using System;
    using System.IO;
    using System.Text;
    using System.Linq;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Controls;
    using System.Windows.Threading;
    using System.Collections.Generic;
    using DevExpress.Xpf.Grid;
    using Pelralix.TradeTiger.Global;
    using System.Windows.Controls.Primitives;
    using Pelralix.TradeTiger.Links;
    using Pelralix.TradeTiger.Tools;

    #endregion

    #region Interaction Logic of RSInfoPage

    public partial class RohitScanner : System.Windows.Controls.UserControl
    {
        #region Variables

        /// <summary>
        /// View model that holds RSCallWatch (the grid's rows), the signal, indicator and index
        /// lists, and the selected signal and indicator. The constructor also makes it the
        /// DataContext, so the combo bindings and this field share one selection state.
        /// </summary>
        public RohitScannerVM vmRohitScanner;
        /// <summary>
        /// Order details for the row under the context menu. grdDetail_ContextMenuOpening replaces
        /// the object each time the menu opens, and every order handler passes this same instance.
        /// PlaceOrder overwrites its ScripName and the BigTradePlus handlers set its PType, so
        /// those changes stay on it for any later order placed from the same opening.
        /// </summary>
        private PriceDetails pDetails;
        /// <summary>
        /// A single menu instance whose Click events are wired once in the constructor.
        /// CMSubDisableRownColum changes the visibility and enabled state of its items on every
        /// opening. Items that a given exchange case does not touch keep the state left by the
        /// previous opening.
        /// </summary>
        RohitScannerContextMenu rohitScannerContextMenu = new RohitScannerContextMenu();
        /// <summary>
        /// Set on each context menu opening from the point that was clicked. It stays null until
        /// the menu first opens. The menu handlers read its Column inside their try blocks to reach
        /// the grid and its focused row.
        /// </summary>
        private TableViewHitInfo targetHitInfo = null;
        /// <summary>
        /// The option chain event carries the OptionChainInfo built in mnuItemOptionChain_Click.
        /// The market depth, graph, alert and top bar events below each carry a MarketWatchItem
        /// built from the focused row.
        /// </summary>
        public delegate void OnOptionChainHandler(OptionChainInfo optionChainInfo);
        public event OnOptionChainHandler OnOptionChain;
        public delegate void OnMktDepthHandler(MarketWatchItem mktItem);
        public event OnMktDepthHandler OnMarketDepthOpen;
        public event OnViewGraphHandler OnViewGraph;
        public delegate void OnViewGraphHandler(MarketWatchItem mktItem);
        public delegate void OnAddAlertHandler(MarketWatchItem mktItem);
        public event OnAddAlertHandler OnAddAlert;
        /// <summary>
        /// Raised with the selected index name as the first argument and one item for every visible
        /// row whose instrument code is above zero.
        /// </summary>
        public delegate void OnHeatMapHandler(string sender, List<MarketWatchItem> lstItems);
        public event OnHeatMapHandler OnHeatMap;
        /// <summary>
        /// Raised with this control, the focused row's exchange, a key made of exchange and scrip
        /// code, and the visible rows as items.
        /// </summary>
        public event OnAddToChartBookHandler OnAddToChartBook;
        public delegate void OnAddToChartBookHandler(object sender, string exchangeName, string scripCode, List<MarketWatchItem> lst);
        public delegate void OnSetAsTopBarHandler(MarketWatchItem mktItem);
        public event OnSetAsTopBarHandler OnSetAsTopBarReq;
        /// <summary>
        /// Created on the UI thread, so its Tick handler runs on the dispatcher and can touch the
        /// combos and call btnShow_Click directly.
        /// </summary>
        readonly DispatcherTimer updateScan = new DispatcherTimer();
        /// <summary>
        /// The visible rows that were last handed out for subscription. SubUnSubRows fills this
        /// list in place on the first pass and later replaces it only with a non-empty result. The
        /// method returns this reference itself, and view_ScrollStop stores it as the business
        /// object's LstSubscribe.
        /// </summary>
        private List<MarketWatchItem> lstPreviousSubs = new List<MarketWatchItem>();
        /// <summary>
        /// Captured when the tree initialises; RefreshData and the tree's mouse handler depend on
        /// it being set by then.
        /// </summary>
        TreeView tvConditions;
        /// <summary>
        /// Holds the indicator-only expression from GetExpressionForCommonHeaders. btnShow_Click
        /// passes it as the fourth argument of the scan request.
        /// </summary>
        private string selectedExpression = string.Empty;
        Popup popup;
        /// <summary>
        /// The last focused row that a context menu handler read. It is shared by the option chain,
        /// depth, graph, alert and top bar handlers.
        /// </summary>
        private RohitScanDataModel colorChange = null;
        /// <summary>
        /// Built by the option chain handler and kept between calls, so an event raised without
        /// rebuilding it carries the previous value.
        /// </summary>
        private OptionChainInfo opinfo = null;
        /// <summary>
        /// Static, so every scanner instance shares it. It is keyed by scrip name and holds that
        /// scrip's list of dependants, which SubUnSubRows uses to decide whether a row stays
        /// subscribed.
        /// </summary>
        private static Dictionary<string, List<string>> DependentExpressions = new Dictionary<string, List<string>>();
        /// <summary>
        /// Replaced with a new list on every heat map and chart book action. A list already handed
        /// to a subscriber is therefore never changed afterwards.
        /// </summary>
        private List<MarketWatchItem> ListForHeatMAp;
        /// <summary>
        /// Only AddItemsForLayout assigns this flag, setting it to true, and nothing here sets it
        /// back. After a layout restore, RefreshData and tvConditions_Initialized no longer apply
        /// the NIFTY_FUT default.
        /// </summary>
        bool logoExpand = false;
        /// <summary>
        /// The minute of the day at which CalculateTimeHourly next reports that a scan is due. It
        /// moves forward by MINUTE_TO_REPEAT each time it is reached or passed.
        /// </summary>
        int otherSignalCount = 0;
        /// <summary>
        /// NSE open and close minutes, re-read on every tick of a trading day in
        /// CalculateTimeHourly.
        /// </summary>
        int openTimeMin = 0;
        int closeTimeMIn = 0;
        /// <summary>
        /// Starts at 1, which makes CalculateTimeHourly recompute the first target on each tick. It
        /// grows by one every time the target is advanced.
        /// </summary>
        int someOPen = 1;
        /// <summary>
        /// The step added to otherSignalCount each time the target is reached.
        /// </summary>
        const int MINUTE_TO_REPEAT = 3600;
        /// <summary>
        /// The current exchange time as minutes since midnight; for example, 10:30 gives 630.
        /// </summary>
        int totalMinToOpen = 0;
        /// <summary>
        /// background worker that animates the progress bar while a scan is running
        /// </summary>
        private readonly BackgroundWorker worker;
        #endregion Variables

        #region Interface Constructor

        /// <summary>
        /// initiializes the view
        /// </summary>
        public RohitScanner()
        {
            // The constructor wires things in a fixed order: grid source, menu handlers and
            // visibility, notifier hook, timer, initial request, ready callbacks, disabled
            // controls, then the worker. An exception at any step skips every later step and is
            // only logged.
            try
            {
                this.InitializeComponent();
                this.vmRohitScanner = new RohitScannerVM();
                // The grid is bound to the same RSCallWatch collection that btnShow_Click clears
                // before each request.
                this.grdDetail.ItemsSource = this.vmRohitScanner.RSCallWatch;
                // This is the flag that updateScan_Tick checks before it will run a scan. Within
                // this class it is only ever set to true, here.
                Constants.IsRohitScannerCallWatchOpen = true;

                // RohitScanner ContextMenu Events.
                this.rohitScannerContextMenu.mnuItemBuy.Click += this.mnuItemBuy_Click;
                this.rohitScannerContextMenu.mnuItemSell.Click += this.mnuItemSell_Click;
                this.rohitScannerContextMenu.mnuBuyMax.Click += this.mnuBuyMax_Click;
                this.rohitScannerContextMenu.mnuSellMax.Click += this.mnuSellMax_Click;
                this.rohitScannerContextMenu.mnuBuyEMF.Click += this.mnuBuyEMF_Click;
                this.rohitScannerContextMenu.mnuSellEMF.Click += this.mnuSellEMF_Click;
                this.rohitScannerContextMenu.mnuSellBigTradePlus.Click += this.mnuSellBigTradePlus_Click;
                this.rohitScannerContextMenu.mnuBuyBigTradePlus.Click += this.mnuBuyBigTradePlus_Click;
                this.rohitScannerContextMenu.mnuBuyBigTradePlusTSL.Click += this.mnuBuyBigTradePlusTSL_Click;
                this.rohitScannerContextMenu.mnuSellBigTradePlusTSL.Click += this.mnuSellBigTradePlusTSL_Click;
                this.rohitScannerContextMenu.mnuBracketOrder.Click += this.mnuBracketOrder_Click;
                this.rohitScannerContextMenu.mnuBracketOrderSell.Click += this.mnuBracketOrderSell_Click;
                this.rohitScannerContextMenu.mnuBktTSLOrderBuy.Click += this.mnuBktTSLOrderBuy_Click;
                this.rohitScannerContextMenu.mnuBktTSLOrderSell.Click += this.mnuBktTSLOrderSell_Click;
                this.rohitScannerContextMenu.mnuItemShortSell.Click += this.mnuItemShortSell_Click;
                this.rohitScannerContextMenu.mnuItemSetAsTopBar.Click += this.mnuItemSetAsTopBar_Click;
                this.rohitScannerContextMenu.mnuItemAddToChartBook.Click += this.mnuItemAddToChartBook_Click;
                this.rohitScannerContextMenu.mnuItemHeatMap.Click += this.mnuItemHeatMap_Click;
                this.rohitScannerContextMenu.mnuItemAddAlert.Click += this.mnuItemAddAlert_Click;
                this.rohitScannerContextMenu.mnuItemViewGraph.Click += this.mnuItemViewGraph_Click;
                this.rohitScannerContextMenu.mnuItemViewMarketDepth.Click += this.mnuItemViewMarketDepth_Click;
                this.rohitScannerContextMenu.mnuItemOptionChain.Click += this.mnuItemOptionChain_Click;
                this.rohitScannerContextMenu.mnuItemSaveToFile.Click += this.mnuItemSaveToFile_Click;

                // Read once at construction, so a later change to the Segregation flag does not
                // show or hide the option chain item.
                if (Segregation.IsOptionChainEnabled)
                {
                    this.rohitScannerContextMenu.mnuItemOptionChain.Visibility = Visibility.Visible;
                }
                else
                {
                    this.rohitScannerContextMenu.mnuItemOptionChain.Visibility = Visibility.Collapsed;
                }

                // The short sell item's visibility is fixed here. CMSubDisableRownColum later
                // changes only whether the item is enabled.
                if (Segregation.IsSAMEnabled)
                {
                    this.rohitScannerContextMenu.mnuItemShortSell.Visibility = Visibility.Visible;
                }
                else
                {
                    this.rohitScannerContextMenu.mnuItemShortSell.Visibility = Visibility.Collapsed;
                }

                // The DevExpress view carries the menu, so the grid's ContextMenuOpening sees
                // clicks on rows and cells.
                this.gvDetail.ContextMenu = this.rohitScannerContextMenu.cmRohitScanner;

                // The static notifier event calls back when fresh data needs re-subscription; it
                // is not unhooked in WindowClosed.
                RohitScannerBusinessObjects.OnSendSubscriptionCompleted += new RohitScannerBusinessObjects.OnSendSubscriptionArgs(this.GetIgniteData);
                // Bindings in the markup resolve against the view model from this point on. The
                // timestamp shows exchange time as of construction until btnShow_Click refreshes
                // it.
                this.DataContext = this.vmRohitScanner;
                this.showLastUpdateTime.Text = Constants.ExchangeTime.ToString();
                this.cmbIndex.SelectedIndex = 0;

                //Method to update scan values
                this.updateScan.Tick +=
                    new EventHandler(this.updateScan_Tick);
                //Timer Interval
                this.updateScan.Interval = new TimeSpan(0, 0, 1);
                // The timer keeps ticking every second from here on. Whether a tick does anything
                // is decided entirely in updateScan_Tick.
                this.updateScan.IsEnabled = true;
                this.updateScan.Start();

                // The initial request always uses signal id 1 and the fixed ignite data sources,
                // whatever the combo boxes show.
                RohitScannerBusinessObjects.Reference.RohitScanner_OnScanRegisterRequest(this.GetExpression(1),
                    TTConstants.RohitScannerXMl, TTConstants.IgniteDataXml, TTConstants.RohitScannerCallsXml,
                    TTConstants.RohitScannerDetailsXml, Constants.ScanUserType.RohitScanner);

                // Both sources of the ready signal invoke the same handler, so whichever arrives
                // first unlocks the controls.
                RohitScannerVM.OnShowBtnEnable += new RohitScannerVM.OnRSShowBtnEnabledHandler(this.btnShowEnabledChanged);
                RohitScannerBusinessObjects.OnShowBtnEnable += new RohitScannerBusinessObjects.OnShowBtnEnabledHandler(this.btnShowEnabledChanged);
                // Selection controls start disabled and are re-enabled only by the data-ready
                // callbacks or by UserControl_Loaded.
                this.btnShowEnabledChanged(false);

                // Cancellation support is what lets the ready handlers call CancelAsync.
                // ProgressChanged is raised on the thread that called RunWorkerAsync, the UI
                // thread here, so the handler can set pbStatus directly.
                this.worker = new BackgroundWorker();
                this.worker.WorkerReportsProgress = true;
                this.worker.WorkerSupportsCancellation = true;
                this.worker.DoWork += this.worker_DoWork;
                this.worker.ProgressChanged += new ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
                // The progress bar is started here and stopped by the data-ready handler.
                if (!this.worker.IsBusy)
                {
                    // The progress bar is made visible at the same moment the worker starts, so it
                    // shows for the whole wait on the initial request.
                    this.worker.RunWorkerAsync();
                    this.pbStatus.Visibility = Visibility.Visible;
                }

                // A single click and a double click on the grid open market depth or the chart for
                // the focused row, each only when its setting allows.
                this.grdDetail.MouseDoubleClick += this.GrdDetail_MouseDoubleClick;
                this.grdDetail.MouseLeftButtonDown += this.GrdDetail_MouseLeftButtonDown;
            }
            catch (Exception ex)
            {
                // Any failure during construction is logged with the load error prefix and
                // otherwise ignored. The control may then be only partly wired.
                GeneralEvents.Reference.Raise_LogGenerated(this,
                  TTConstants.LoadPreUISaveErrorLog + ex.ToString());
            }
        }
        #endregion Interface Constructor

        #region Supported Structures

        /// <summary>
        /// These captions are matched exactly against the column menu captions in
        /// gvDetail_ShowGridMenu.
        /// </summary>
        static string[] contextMenuColumns = { TTConstants.LTP, TTConstants.SCRIP };

        public void SerializeObjects(string toolwndName, string title, string filepath)
        {
            try
            {
                // The SelectedItem casts accept null but throw for any other item type; that
                // exception is logged and nothing is written. The index is stored by
                // SelectedValue, not as the XCashIndexMaster object.
                FilePathInfo fileinfo = new FilePathInfo(title, toolwndName, (Signal)this.cmbSignal.SelectedItem,
                    (Indicator)this.cmbIndicator.SelectedItem, this.cmbIndex.SelectedValue, filepath);
                fileinfo.Serialize(filepath);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise_LogGenerated(this,
                    TTConstants.LoadPreUISaveErrorLog + ex.ToString());
            }
        }

        /// <summary>
        /// Restores a saved layout: selects the matching signal, indicator and third-level index,
        /// then runs the scan. logoExpand is set first so that the default index chosen by
        /// RefreshData and tvConditions_Initialized does not override the restored one.
        /// </summary>
        public void AddItemsForLayout(RohitScannerTemplate rsObj)
        {
            try
            {
                this.logoExpand = true;
                // A combo's source is filled only when it is empty, so existing bindings stay in
                // place. The match sets the view model's selection rather than the combo itself.
                // With no break, the last entry with a matching Id wins, and no match leaves the
                // earlier selection.
                if (this.cmbSignal.Items.Count == 0)
                {
                    this.cmbSignal.ItemsSource = this.vmRohitScanner.SignalType;
                }
                foreach (Signal item in this.vmRohitScanner.SignalType)
                {
                    if (item.Id == rsObj.signal.Id)
                    {
                        this.vmRohitScanner.SelectedSignalType = item;
                    }
                }

                if (this.cmbIndicator.Items.Count == 0)
                {
                    this.cmbIndicator.ItemsSource = this.vmRohitScanner.IndicatorType;
                }
                foreach (Indicator item in this.vmRohitScanner.IndicatorType)
                {
                    if (item.Id == rsObj.indicator.Id)
                    {
                        this.vmRohitScanner.SelectedIndicatorType = item;
                    }
                }

                // isReconnect is raised before the lookup, in the same way as RefreshData. The
                // matched index becomes the only item of cmbIndex so that it can be shown as
                // selected.
                this.vmRohitScanner.isReconnect = true;
                foreach (XCashIndexMaster a in this.vmRohitScanner.IndexList)
                {
                    foreach (XCashIndexMaster b in a.StocksList)
                    {
                        // Only the third level of the index tree holds selectable stock lists; if
                        // several share the name, the last match wins.
                        foreach (XCashIndexMaster c in b.StocksList)
                        {
                            if (c.IndexName == rsObj.index)
                            {
                                List<XCashIndexMaster> lst = new List<XCashIndexMaster>();
                                lst.Add(c);
                                this.cmbIndex.ItemsSource = lst;
                                this.cmbIndex.SelectedItem = c;
                            }
                        }
                    }
                }
                // If no third-level index matched, SelectedItem may be null. The cast below then
                // throws, the exception is logged, and the scan is not run.
                this.selectedExpression = this.GetExpressionForCommonHeaders();
                string stockType = ((XCashIndexMaster)this.cmbIndex.SelectedItem).ExchListIndexCode;
                // Passing null for sender and arguments is fine because btnShow_Click reads
                // neither. It computes the expression again from the selection just restored.
                this.btnShow_Click(null, null);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise_LogGenerated(this,
                    TTConstants.LoadPreUISaveErrorLog + ex.ToString());
            }
        }

        public void btnShow_Click(object sender, RoutedEventArgs e)
        {
            // Besides the button, AddItemsForLayout, UserControl_Loaded and the timer tick call
            // this with null arguments. It clears the old results, sends the request on the
            // dispatcher, starts the progress worker and logs a usage record.
            try
            {
                /*CLear Previous Column List Value*/
                this.vmRohitScanner.RSCallWatch.Clear();
                // Both the grid rows and the shared call details are cleared before the new
                // request, so results from the previous selection never mix with the new ones.
                RohitScannerBusinessObjects.Reference.LstRSCallDetails.Clear();

                /***********************************/
                object result = System.Windows.Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(delegate
                {
                    // The block runs synchronously on the application dispatcher, so the request
                    // has been sent before the worker starts. With no index selected, nothing is
                    // sent, but the controls are still disabled below; only a ready callback or a
                    // tree click enables them again.
                    if ((XCashIndexMaster)this.cmbIndex.SelectedItem != null)
                    {
                        string indexName = ((XCashIndexMaster)this.cmbIndex.SelectedItem).IndexName;
                        // The request goes out when any of the indicator, signal or index name is
                        // set, not only when all are set; the controls are then disabled until
                        // data arrives.
                        if (this.vmRohitScanner.SelectedIndicatorType.Id > 0 || this.vmRohitScanner.SelectedSignalType.Id > 0 || indexName != null)
                        {
                            // For example, with a Bullish signal and the RS_Volume indicator,
                            // selectedExpression is VOLUME_RATIO_AVG_VOL, while GetExpression
                            // returns VOLUME_RATIO_AVG_VOL followed by COMPARE_ABOVE_0.
                            this.selectedExpression = this.GetExpressionForCommonHeaders();
                            // The index's ExchListIndexCode is sent as the stock-list argument, in
                            // the position where the constructor's first request passes
                            // IgniteDataXml.
                            string stockType = ((XCashIndexMaster)this.cmbIndex.SelectedItem).ExchListIndexCode;
                            RohitScannerBusinessObjects.Reference.RohitScanner_OnScanRegisterRequest(this.GetExpression(this.vmRohitScanner.SelectedSignalType.Id),
                                TTConstants.RohitScannerXMl, stockType, this.selectedExpression,
                                TTConstants.RohitScannerDetailsXml, Constants.ScanUserType.RohitScanner);
                        }
                    }

                    // Disabling happens inside the dispatcher block whether or not a request went
                    // out. It keeps the user from sending a second request while the first is
                    // pending.
                    this.btnShowEnabledChanged(false);
                }));
                // IsBusy guards against calling RunWorkerAsync twice, which throws while the
                // worker is still running.
                if (!this.worker.IsBusy)
                {
                    this.worker.RunWorkerAsync();
                    this.pbStatus.Visibility = Visibility.Visible;
                }
                // Exchange time at the moment of the request, shown as the last update time.
                this.showLastUpdateTime.Text = Constants.ExchangeTime.ToString();
                // Usage record with an empty layout name. Convert.ToString turns a null
                // SelectedValue into an empty string, so a missing selection is logged as blank
                // rather than throwing.
                Global.UAT.UATRohitScannerDetail uat = new Global.UAT.UATRohitScannerDetail();
                uat.LayoutName = "";
                uat.ReportType = TTModules.RohitScanner;
                uat.Signal = Convert.ToString(this.cmbSignal.SelectedValue);
                uat.Indicator = Convert.ToString(this.cmbIndicator.SelectedValue);
                uat.StockList = Convert.ToString(this.cmbIndex.SelectedValue);
                Global.UAT.UATLogger.Log(uat);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise_LogGenerated(this,
                    TTConstants.BtnShowErrorLog + ex.ToString());
            }
        }

        /// <summary>
        /// Builds the full scan expression: an indicator term chosen by the selected indicator,
        /// then a comparison chosen by signalId.
        /// </summary>
        public string GetExpression(int signalId)
        {
            try
            {
                // Example: with the RS_MNF indicator and a Bearish signal, the builder holds
                // LTP_PREV_LTP followed by COMPARE_BELOW_0. With any other signal it holds
                // LTP_PREV_LTP alone.
                StringBuilder sb = new StringBuilder();
                // Unknown or unset indicators fall back to the LTP versus previous-LTP expression,
                // in the same way as GetExpressionForCommonHeaders.
                switch (this.vmRohitScanner.SelectedIndicatorType.Id)
                {
                    case (int)TTConstants.Indicator.RS_MNF:
                        sb.Append(TTConstants.LTP_PREV_LTP);
                        break;
                    case (int)TTConstants.Indicator.RS_Volume:
                        sb.Append(TTConstants.VOLUME_RATIO_AVG_VOL);
                        break;
                    case (int)TTConstants.Indicator.RS_Yest_Vol:
                        sb.Append(TTConstants.VOLUME_RATIO_YEST_VOLUME);
                        break;
                    default:
                        sb.Append(TTConstants.LTP_PREV_LTP);
                        break;
                }

                // Signal ids that are neither bullish nor bearish leave the expression without a
                // comparison suffix.
                if (signalId == (int)RScanCallDetails.Signal.Bullish)
                {
                    sb.Append(TTConstants.COMPARE_ABOVE_0);
                }
                else if (signalId == (int)RScanCallDetails.Signal.Bearish)
                {
                    sb.Append(TTConstants.COMPARE_BELOW_0);
                }
                return sb.ToString();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise_LogGenerated(this,
                    TTConstants.GetExpressionErrorLog + ex.ToString());
                // On failure callers get an empty string and send it on as the scan expression.
                return "";
            }
        }

        /// <summary>
        /// Returns the indicator part of the scan expression without the bullish or bearish
        /// comparison; null is returned on failure.
        /// </summary>
        internal string GetExpressionForCommonHeaders()
        {
            try
            {
                // This switch must stay in step with the one in GetExpression. That keeps
                // selectedExpression equal to the start of the full expression sent with it.
                string exp = string.Empty;
                switch (this.vmRohitScanner.SelectedIndicatorType.Id)
                {
                    case (int)TTConstants.Indicator.RS_MNF:
                        exp = TTConstants.LTP_PREV_LTP;
                        break;
                    case (int)TTConstants.Indicator.RS_Volume:
                        exp = TTConstants.VOLUME_RATIO_AVG_VOL;
                        break;
                    case (int)TTConstants.Indicator.RS_Yest_Vol:
                        exp = TTConstants.VOLUME_RATIO_YEST_VOLUME;
                        break;
                    default:
                        exp = TTConstants.LTP_PREV_LTP;
                        break;
                }
                return exp;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise_LogGenerated(this,
                 TTConstants.GetExpressionForCommonHeadersErrorLog + ex.ToString());
                // Callers pass this null on as the selectedExpression argument of the request.
                return null;
            }
        }

        public void RefreshData()
        {
            try
            {
                // The tree is rebound through tvConditions. If the tree has not initialised yet,
                // the field is null, the access throws and is logged, and the default selection
                // below is skipped as well.
                this.vmRohitScanner.isReconnect = true;
                //to shift as first scrip in treeview
                this.tvConditions.ItemsSource = this.vmRohitScanner.IndexList;
                // The default index is applied only when no layout has been restored. The break
                // exits only the innermost loop, so the outer loops keep scanning.
                if (!this.logoExpand)
                {
                    //bydefault nifty future selection
                    foreach (var outerMarket in this.vmRohitScanner.IndexList)
                    {
                        foreach (var innerMarket in outerMarket.StocksList)
                        {
                            foreach (var stock in innerMarket.StocksList)
                            {
                                // Trim allows padded names, and the comparison is case-sensitive.
                                // Each match replaces cmbIndex's single item, so when several
                                // groups contain NIFTY_FUT, the last group scanned decides the
                                // selection. A null IndexName throws and ends the whole refresh.
                                if (stock.IndexName.Trim() == TTConstants.NIFTY_FUT)
                                {
                                    List<XCashIndexMaster> lst = new List<XCashIndexMaster>();
                                    lst.Add(stock);
                                    this.cmbIndex.ItemsSource = lst;
                                    this.cmbIndex.SelectedItem = stock;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise_LogGenerated(this,
                    TTConstants.RefreshDataErrorLog + ex.ToString());
            }
        }

        /// <summary>
        /// Returns the lstPreviousSubs reference itself, or null when the grid view is not a
        /// TableView or an error occurs. The flag marks a call made after scrolling, which skips
        /// the pruning of dependent expressions.
        /// </summary>
        public List<MarketWatchItem> SubUnSubRows(bool FromGridViewScroll)
        {
            try
            {
                List<MarketWatchItem> rslt = new List<MarketWatchItem>();
                TableView tbv = this.grdDetail.View as TableView;
                if (tbv == null)
                {
                    return null;
                }
                // The top visible row index; the bottom estimate below decides how far the walk
                // goes.
                int top = tbv.TopRowIndex;
                int bottom = 0;
                // The bottom visible row is estimated three ways: from the scroll viewer when the
                // presenter scrolls, otherwise from height divided by row height, else from the
                // visible row count. The 46 is subtracted from the view height before dividing by
                // the row height.
                if (this.gvDetail.DataPresenter is System.Windows.Controls.ScrollContentPresenter)
                {
                    // Convert.ToInt32 rounds to the nearest whole number, with ties going to even.
                    // For example, a ViewportHeight of 20.5 and a VerticalOffset of 35 sum to
                    // 55.5, which gives a bottom of 56.
                    bottom = Convert.ToInt32(this.GetScrollViewer().ViewportHeight + this.GetScrollViewer().VerticalOffset);
                }
                else if (this.gvDetail.ActualHeight > 0)
                {
                    // The cast truncates. For example, an ActualHeight of 346 and a RowMinHeight
                    // of 20 give (346 - 46) / 20 = 15, and a height of 350 gives 15.2, which also
                    // becomes 15.
                    bottom = (int)((this.gvDetail.ActualHeight - 46) / this.gvDetail.RowMinHeight);
                }
                else
                {
                    // With no visible rows this is -1. That is not a valid handle, so the walk
                    // below uses VisibleRowCount, which is 0, and reads nothing.
                    bottom = this.grdDetail.VisibleRowCount - 1;
                }

                if (!this.grdDetail.IsValidRowHandle(top))
                {
                    top = tbv.TopRowIndex;
                }

                int last;
                // For example, with 30 visible rows, top 10 and a valid bottom of 24, the walk
                // reads rows 10 to 24. If bottom were 40 and invalid, last would be 30 and the
                // walk would read rows 10 to 29.
                if (this.grdDetail.IsValidRowHandle(bottom))
                {
                    last = bottom;
                }
                else
                {
                    last = this.grdDetail.VisibleRowCount;
                }

                // First call, or no rows were subscribed: visible rows go straight into
                // lstPreviousSubs, and rslt stays empty, so the comparison block below is skipped.
                if (this.lstPreviousSubs == null || this.lstPreviousSubs.Count <= 0)
                {
                    // When the computed bottom is a valid row handle, the range is inclusive of
                    // it. Otherwise last is VisibleRowCount and the loop below stops one row
                    // before it.
                    if (last == bottom)
                    {
                        for (int i = top; i <= last; i++)
                        {
                            // The row is read by handle, and the explicit cast expects a
                            // RohitScanDataModel. Handles that return no row give null and are
                            // skipped.
                            RohitScanDataModel rdata = (RohitScanDataModel)this.grdDetail.GetRow(i);
                            if (rdata != null)
                            {
                                // Rows with an instrument code of zero or less have nothing to
                                // subscribe to and are skipped.
                                if (rdata.InstrumentCode > 0)
                                {
                                    // The new item carries only name, code and exchange, so
                                    // ItemCompare, which the subscription comparison below relies
                                    // on, has just these three fields to work with.
                                    MarketWatchItem mktItem = new MarketWatchItem();
                                    mktItem.ScripName = rdata.ScripName;
                                    // The instrument code is narrowed to int, so a fractional or
                                    // out-of-range code is truncated or wraps when converted to
                                    // the scrip code string.
                                    int off = (int)rdata.InstrumentCode;
                                    mktItem.ScripCode = off.ToString();
                                    mktItem.Exchange = rdata.ExchName;

                                    this.lstPreviousSubs.Add(mktItem);
                                }
                            }
                        }
                    }
                    else if (last == this.grdDetail.VisibleRowCount)
                    {
                        for (int i = top; i < last; i++)
                        {
                            RohitScanDataModel rdata = (RohitScanDataModel)this.grdDetail.GetRow(i);
                            if (rdata != null)
                            {
                                if (rdata.InstrumentCode > 0)
                                {
                                    MarketWatchItem mktItem = new MarketWatchItem();
                                    mktItem.ScripName = rdata.ScripName;
                                    int off = (int)rdata.InstrumentCode;
                                    mktItem.ScripCode = off.ToString();
                                    mktItem.Exchange = rdata.ExchName;
                                    this.lstPreviousSubs.Add(mktItem);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Once earlier subscriptions exist, the same walk fills rslt instead, so the
                    // previous list stays untouched until the comparison below decides whether to
                    // replace it.
                    if (last == bottom)
                    {
                        for (int i = top; i <= last; i++)
                        {
                            RohitScanDataModel rdata = (RohitScanDataModel)this.grdDetail.GetRow(i);
                            if (rdata != null)
                            {
                                if (rdata.InstrumentCode > 0)
                                {
                                    MarketWatchItem mktItem = new MarketWatchItem();
                                    mktItem.ScripName = rdata.ScripName;
                                    int off = (int)rdata.InstrumentCode;
                                    mktItem.ScripCode = off.ToString();
                                    mktItem.Exchange = rdata.ExchName;

                                    rslt.Add(mktItem);
                                }
                            }
                        }
                    }
                    else if (last == this.grdDetail.VisibleRowCount)
                    {
                        for (int i = top; i < last; i++)
                        {
                            RohitScanDataModel rdata = (RohitScanDataModel)this.grdDetail.GetRow(i);
                            if (rdata != null)
                            {
                                if (rdata.InstrumentCode > 0)
                                {
                                    MarketWatchItem mktItem = new MarketWatchItem();
                                    mktItem.ScripName = rdata.ScripName;
                                    int off = (int)rdata.InstrumentCode;
                                    mktItem.ScripCode = off.ToString();
                                    mktItem.Exchange = rdata.ExchName;
                                    rslt.Add(mktItem);
                                }
                            }
                        }
                    }
                }

                if (this.lstPreviousSubs.Count > 0)
                {
                    if (rslt.Count > 0)
                    {
                        try
                        {
                            // Membership is decided by TradeHunter.ItemCompare rather than by
                            // reference, because every pass builds new MarketWatchItem objects.
                            TradeHunter.ItemCompare obj = new TradeHunter.ItemCompare();
                            // allexist means every previously subscribed item is present in the
                            // new visible set under ItemCompare. Different counts then force it to
                            // false, so it is true only when the two sets match in size as well.
                            bool allexist = this.lstPreviousSubs.All(l => rslt.Contains(l, obj));
                            if (allexist)
                            {
                                // For example, previous {A, B} and visible {B, A} give true.
                                // Previous {A, B} and visible {A, B, C} pass the All check, but
                                // the counts 2 and 3 differ, so the result becomes false.
                                if (this.lstPreviousSubs.Count == rslt.Count)
                                {
                                    allexist = true;
                                }
                                else if (this.lstPreviousSubs.Count != rslt.Count)
                                {
                                    allexist = false;
                                }
                            }
                            // Only for a non-scroll refresh that found the same visible set are
                            // rows with dependent expressions pruned. A scrip with more than one
                            // dependant is removed from the new list; one with one or none has its
                            // entry dropped from DependentExpressions.
                            if (!FromGridViewScroll && allexist)
                            {
                                // The walk goes over a copy of rslt so that rslt.Remove inside the
                                // loop does not change the list being enumerated. Both lists hold
                                // the same item objects, so Remove finds the exact instance.
                                List<MarketWatchItem> full = new List<MarketWatchItem>();
                                full.AddRange(rslt);
                                // The loop iterates a copy because DependentExpressions entries
                                // are removed inside it, and removing from a dictionary while
                                // enumerating it throws.
                                Dictionary<string, List<string>> dependentClonedCollection = new Dictionary<string, List<string>>();
                                // The copy is shallow: the dependant lists are shared with the
                                // static dictionary. Only the key set is protected against the
                                // removals below.
                                foreach (var kvp in DependentExpressions)
                                {
                                    dependentClonedCollection.Add(kvp.Key, kvp.Value);
                                }
                                foreach (var kvp in dependentClonedCollection)
                                {
                                    foreach (MarketWatchItem item in full)
                                    {
                                        // For example, if DependentExpressions["X"] has two
                                        // dependants, row X is dropped from rslt and its entry
                                        // stays. If it has one or none, row X stays in rslt and
                                        // its entry is removed.
                                        if (kvp.Key == item.ScripName)
                                        {
                                            List<string> lstDependants = new List<string>();
                                            lstDependants.AddRange(kvp.Value);
                                            if (lstDependants.Count > 1)
                                            {
                                                rslt.Remove(item);
                                            }
                                            else if (lstDependants.Count <= 1)
                                            {
                                                DependentExpressions.Remove(item.ScripName);
                                            }
                                        }
                                    }
                                }
                            }
                            // An empty result keeps the previous subscription list, so a blank
                            // view never clears what is already subscribed.
                            if (rslt != null)
                            {
                                if (rslt.Count > 0)
                                {
                                    // The old list object is replaced here rather than emptied.
                                    // The copy that view_ScrollStop takes into
                                    // DashBoardSubscribeExisting before this call is what still
                                    // holds the earlier set.
                                    this.lstPreviousSubs = rslt;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.Raise_LogGenerated(this,
                              "RohitScanner --SubUnSubRows--" + ex.ToString());
                        }
                    }
                }

                // On the first pass this is the same list that was just filled in place; after
                // that it is whichever non-empty result was kept last.
                return this.lstPreviousSubs;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise_LogGenerated(this,
                    "RohitScanner --SubUnSubRows--" + ex.ToString());
                // On failure the null goes to view_ScrollStop, which stores it as LstSubscribe.
                return null;
            }
        }
        private void view_ScrollStop(object sender, RoutedEventArgs e)
        {
            // The current subscription list is saved as the existing set before the list is
            // rebuilt from the visible rows. The owner then gets both lists when
            // OnButtonClickEventHandler(true) is raised.
            RohitScannerBusinessObjects.Reference.DashBoardSubscribeExisting.Clear();
            // Copying the items, not the reference, keeps the earlier set intact when SubUnSubRows
            // replaces or refills its list.
            if (RohitScannerBusinessObjects.Reference.LstSubscribe != null)
            {
                RohitScannerBusinessObjects.Reference.DashBoardSubscribeExisting.AddRange(RohitScannerBusinessObjects.Reference.LstSubscribe);
            }

            // LstSubscribe now points at the scanner's own list, so later in-place changes in
            // SubUnSubRows are visible through it.
            RohitScannerBusinessObjects.Reference.LstSubscribe = this.SubUnSubRows(true);
            // Routed event arguments are ignored, so GetIgniteData and UserControl_Loaded can call
            // this with nulls.
            RohitScannerBusinessObjects.Reference.ProcessSubUnsubscription(true);
        }

        #region Note Hyperlink
        private void NoteHyperlink_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The message is built from the bold prefix, the definition text, the run-always
                // note, the indicator link and a newline, in that order.
                string definition = TTConstants.RohitScannerIngiteDefinition;
                CustomMsg msg = new CustomMsg(string.Concat(new string[]
                {
                    TTConstants.SUFFIX_BOLD, definition, TTConstants.RohitScannerBtnShowRunAlwaysinfo,
                    WebLinks.LinkToRohitIndicator, TTConstants.NEWLINE
                }));
                // The box is only constructed here; no separate call to show it follows.
                CustomMessageBox.CustomMessageBox messageBox = new CustomMessageBox.CustomMessageBox(TTConstants.RohitScannerDefinition,
                    CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, msg);
            }
            catch (Exception ex)
            {
                // Unlike most handlers here, this logs the message and stack trace separately
                // instead of ex.ToString().
                GeneralEvents.Reference.Raise_LogGenerated(this,
                    TTConstants.NoteHyperlink_ClickErrorLog + ex.Message + TTConstants.STACK_TRACE + ex.StackTrace);
            }
        }
        #endregion

        public void WindowClosed()
        {
            try
            {
                // The same subscription routine that scroll stop calls with true is called with
                // false when the window closes.
                RohitScannerBusinessObjects.Reference.ProcessSubUnsubscription(false);
                // Removing a handler that is no longer attached, as after the first load, has no
                // effect and does not throw.
                this.Loaded -= new RoutedEventHandler(this.UserControl_Loaded);
            }
            catch (Exception ex)
            {
                // This overload logs with the WindowClosed constant in place of a sender.
                GeneralEvents.Reference.Raise_LogGenerated(TTConstants.WindowClosed, ex);
            }
        }
        #endregion Supported Structures

        #region Methods

        /// <summary>
        /// do work for backgroundworker
        /// </summary>
        /// <param name="sender">worker is process</param>
        /// <param name="e">eventargs</param>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The loop resets to 0 after reporting 100, so the bar keeps cycling until CancelAsync
            // is called. Each step advances 2 percent and sleeps 100 ms, which makes one sweep
            // from 0 to 100 take about 5 seconds.
            for (int progres = 0; progres <= 100; progres = progres + 2)
            {
                // Cancellation is the only way out of the loop; btnShowEnabledChanged() and
                // UserControl_Loaded request it once scan data or an enabled Show button is
                // present.
                if (this.worker.CancellationPending)
                {
                    // CancellationPending is checked once per step, so the loop ends within about
                    // 100 ms of CancelAsync.
                    break;
                }

                // ReportProgress runs ProgressChanged on the UI thread that started the worker, so
                // the bar can be set there.
                this.worker.ReportProgress(progres);

                System.Threading.Thread.Sleep(100);
                // After the reset the loop's own increment runs, so later sweeps report 2 to 100.
                // The value 0 is reported only at the very start.
                if (progres >= 100)
                {
                    progres = 0;
                }
            }
        }

        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The percentage goes straight into the bar's value on the UI thread.
            this.pbStatus.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Re-enables the controls and stops the progress bar once the scan data is available.
        /// </summary>
        private void btnShowEnabledChanged()
        {
            // Raised from a data notification that may come off the UI thread, so the control,
            // worker and progress bar updates are marshalled onto the dispatcher.
            DispatcherOperation dispatcher = Utility.WPFParent.Dispatcher.BeginInvoke((Action)(() =>
            {
                // This overload is hooked to both ready events, so it can run twice for one scan.
                // Each step only repeats the same state change. CancelAsync only requests a stop,
                // which the worker loop sees at its next check.
                this.btnShowEnabledChanged(true);
                if (this.worker.IsBusy)
                {
                    this.worker.CancelAsync();
                }
                this.pbStatus.Visibility = Visibility.Collapsed;
            }));
        }

        /// <summary>
        /// Refreshes the subscription of the visible rows.
        /// </summary>
        private void GetIgniteData()
        {
            // The notification can arrive on a non-UI thread; re-subscription reads grid rows and
            // must run on the dispatcher.
            DispatcherOperation dispatcher = Utility.WPFParent.Dispatcher.BeginInvoke((Action)(() =>
            {
                // BeginInvoke returns at once and the operation is not awaited, so several
                // notifications in a row queue several full re-subscription passes.
                this.view_ScrollStop(null, null);
            }));
        }

        /// <summary>
        /// Enables or disables the selection combo boxes and the show button.
        /// </summary>
        /// <param name="value"></param>
        private void btnShowEnabledChanged(bool value)
        {
            // The three combos and the Show button always change together here.
            // tvConditions_MouseLeftButtonUp is the only place that enables the button on its own.
            this.cmbSignal.IsEnabled = value;
            this.cmbIndicator.IsEnabled = value;
            this.cmbIndex.IsEnabled = value;
            this.btnShow.IsEnabled = value;
        }

        #region RohitScanner ContextMenu Methods.

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Unhooked on first load, so moving the control in the visual tree does not rerun the
            // scan.
            this.Loaded -= new RoutedEventHandler(this.UserControl_Loaded);
            // Queued on the dispatcher so that the subscription runs after layout, when the grid
            // has rows and a size.
            DispatcherOperation dispatcher = Utility.WPFParent.Dispatcher.BeginInvoke((Action)(() =>
            {
                this.view_ScrollStop(null, null);
            }));
            // If the Show button is enabled, the data is already available and a scan runs at
            // once; otherwise the controls are unlocked and the progress bar is stopped.
            if (this.btnShow.IsEnabled)
            {
                // btnShow_Click disables the controls again and leaves the worker running until
                // the data arrives.
                this.btnShow_Click(null, null);
                return;
            }

            if (!this.btnShow.IsEnabled)
            {
                // Without data the controls are still unlocked, so the user can choose a selection
                // and press Show.
                this.btnShowEnabledChanged(true);
                if (this.worker.IsBusy)
                {
                    this.worker.CancelAsync();
                }
                this.pbStatus.Visibility = Visibility.Collapsed;
            }
        }

        private void mnuItemShortSell_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Short sell is the only handler that passes true for isSam. It shares the Order
                // type with mnuItemSell_Click, so that flag is all that tells the two apart.
                this.PlaceOrder(this.pDetails, BuySellType.SELL, Constants.IgOrderType.Order, true);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise_LogGenerated(this,
                    TTConstants.MnuItemShortSellErrorLog + ex.Message);
            }
        }

        private void mnuBktTSLOrderSell_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Bracket stop-loss orders use pDetails as it was filled when the menu opened;
                // these items are shown only when the exchange rules in CMSubDisableRownColum
                // allow them.
                this.PlaceOrder(this.pDetails, BuySellType.SELL, Constants.IgOrderType.TgtStoplossOrderSell, false);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise_LogGenerated(this,
                    TTConstants.MnuBktTSLOrderSellErrorLog + ex.ToString());
            }
        }

        private void mnuBktTSLOrderBuy_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.PlaceOrder(this.pDetails, BuySellType.BUY, Constants.IgOrderType.TgtStoplossOrderBuy, false);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise_LogGenerated(this,
                    TTConstants.MnuBktTSLOrderBuyErrorLog + ex.ToString());
            }
        }

        private void mnuBracketOrderSell_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Plain bracket sell; its buy counterpart below differs only in side and order
                // type.
                this.PlaceOrder(this.pDetails, BuySellType.SELL, Constants.IgOrderType.BracketOrderSell, false);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise_LogGenerated(this,
                    TTConstants.MnuBracketOrderSellErrorLog + ex.ToString());
            }
        }

        private void mnuBracketOrder_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.PlaceOrder(this.pDetails, BuySellType.BUY, Constants.IgOrderType.BracketOrderBuy, false);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise_LogGenerated(this,
                    TTConstants.MnuBracketOrderErrorLog + ex.ToString());
            }
        }

        private void mnuSellBigTradePlusTSL_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // PType is set on the shared pDetails, so it stays BtPosition for any later order
                // from this menu opening, until the next opening builds a new object.
                this.pDetails.PType = ProductType.BtPosition;
                this.PlaceOrder(this.pDetails, BuySellType.SELL, Constants.IgOrderType.SellTSLBtSpread, false);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise_LogGenerated(this,
                    TTConstants.MnuSellBigTradePlusTSLErrorLog + ex.ToString());
            }
        }

        private void mnuBuyBigTradePlusTSL_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same as the sell variant: the BtPosition product type is forced before a
                // trailing stop-loss BtSpread buy.
                this.pDetails.PType = ProductType.BtPosition;
                this.PlaceOrder(this.pDetails, BuySellType.BUY, Constants.IgOrderType.BuyTSLBtSpread, false);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise_LogGenerated(this,
                    TTConstants.MnuBuyBigTradePlusTSLErrorLog + ex.ToString());
            }
        }

        private void mnuBuyBigTradePlus_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The plain BtSpread buy also forces the BtPosition product type on the shared
                // details.
                this.pDetails.PType = ProductType.BtPosition;
                this.PlaceOrder(this.pDetails, BuySellType.BUY, Constants.IgOrderType.BuyBtSpread, false);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise_LogGenerated(this,
                    TTConstants.MnuBuyBigtradeplusErrorLog + ex.ToString());
            }
        }

        private void mnuSellBigTradePlus_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The plain BtSpread sell forces BtPosition in the same way.
                this.pDetails.PType = ProductType.BtPosition;
                this.PlaceOrder(this.pDetails, BuySellType.SELL, Constants.IgOrderType.SellBtSpread, false);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise_LogGenerated(this,
                    TTConstants.MnuSellBigTradePlusErrorLog + ex.ToString());
            }
        }

        private void mnuSellEMF_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // EMF orders; the NSE case of CMSubDisableRownColum always hides both EMF items.
                this.PlaceOrder(this.pDetails, BuySellType.SELL, Constants.IgOrderType.SellEmf, false);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise_LogGenerated(this,
                    TTConstants.MnuSellEMFErrorLog + ex.ToString());
            }
        }

        private void mnuIgniteSell_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Sends a sell with the OCO order type, the sell side of the mnuIgniteBuy_Click
                // pair.
                this.PlaceOrder(this.pDetails, BuySellType.SELL, Constants.IgOrderType.OCOOrderSell, false);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise_LogGenerated(this,
                    TTConstants.MnuEnergyMoveSellErrorLog + ex.ToString());
            }
        }

        private void mnuIgniteBuy_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The buy side of the OCO pair, using the same shared order details.
                this.PlaceOrder(this.pDetails, BuySellType.BUY, Constants.IgOrderType.OCOOrderBuy, false);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise_LogGenerated(this,
                   TTConstants.MnuEnergyMoveBuyErrorLog + ex.ToString());
            }
        }

        private void mnuBuyEMF_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The buy side of the EMF pair.
                this.PlaceOrder(this.pDetails, BuySellType.BUY, Constants.IgOrderType.BuyEmf, false);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise_LogGenerated(this,
                    TTConstants.MnuBuyEMFErrorLog + ex.ToString());
            }
        }

        private void mnuSellMax_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Max orders; on NSE the Max items are shown only when NSESetting allows big
                // trades.
                this.PlaceOrder(this.pDetails, BuySellType.SELL, Constants.IgOrderType.SELLMax, false);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise_LogGenerated(this,
                    TTConstants.MnuSellMaxsErrorLog + ex.ToString());
            }
        }

        private void mnuItemSell_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The plain sell uses the Order type, while the plain buy below uses SimpleOrder.
                this.PlaceOrder(this.pDetails, BuySellType.SELL, Constants.IgOrderType.Order, false);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise_LogGenerated(this,
                    TTConstants.MnuSellErrorLog + ex.ToString());
            }
        }

        private void mnuItemBuy_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The buy side uses SimpleOrder rather than the Order type the sell side passes.
                this.PlaceOrder(this.pDetails, BuySellType.BUY, Constants.IgOrderType.SimpleOrder, false);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise_LogGenerated(this,
                    TTConstants.MnuBuyErrorLog + ex.ToString());
            }
        }

        private void mnuBuyMax_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The buy side of the Max pair.
                this.PlaceOrder(this.pDetails, BuySellType.BUY, Constants.IgOrderType.BUYMax, false);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise_LogGenerated(this,
                    TTConstants.MnuBuyMaxErrorLog + ex.ToString());
            }
        }

        /// <summary>  Grid data will be saved to Excel format  </summary>
        private void mnuItemSaveToFile_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Any failure while exporting is logged here in addition to the handling inside
                // ExportDataToExcel.
                this.ExportDataToExcel();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise_LogGenerated(this,
                     TTConstants.MnuItemSaveToFileErrorLog + ex.ToString());
            }
        }

        /// <summary>
        /// Option chain window will be opened from here.
        /// </summary>
        private void mnuItemOptionChain_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Column is null when the click was not on a grid column, and then the handler
                // does nothing. Otherwise the column's view gives the grid whose focused row is
                // used.
                if (this.targetHitInfo.Column != null)
                {
                    GridControl grd = this.targetHitInfo.Column.View.DataControl as GridControl;
                    if (grd != null)
                    {
                        // A null focused row makes the next property read throw. That exception is
                        // logged and no event is raised.
                        this.colorChange = grd.GetFocusedRow() as RohitScanDataModel;
                        MarketWatchItem scr = new MarketWatchItem();
                        scr.ScripName = this.colorChange.ScripName;
                        scr.Exchange = this.colorChange.ExchName;
                        // The instrument code is narrowed to int before it becomes the scrip code
                        // string.
                        int off = (int)this.colorChange.InstrumentCode;
                        scr.ScripCode = off.ToString();
                        this.opinfo = new OptionChainInfo();
                        this.opinfo.Instrument = scr.InstrumentType;
                        this.opinfo.ScripName = scr.ScripName;
                        // InstType is never set on the item built just above, so the strike and
                        // option fields are copied from its default values.
                        if (this.opinfo.Instrument.Contains("FUTIDX"))
                        {
                            this.opinfo.StrikePrice = scr.StrikePrice;
                        }
                        else if (this.opinfo.Instrument.Contains("OPTIDX"))
                        {
                            this.opinfo.StrikePrice = scr.StrikePrice;
                            object optionType = scr.OptionType;
                            this.opinfo.OptionType = optionType == null ? string.Empty : optionType.ToString();
                        }
                    }
                    // The event is raised even when the grid cast failed. In that case opinfo
                    // still holds whatever the previous call left.
                    this.OnOptionChain(this.opinfo);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise_LogGenerated(this,
                    "RohitScanner --mnuItemOptionChain_Click--" + ex.ToString());
            }
        }

        /// <summary>
        /// Depth view window will be opened from here.
        /// </summary>
        private void mnuItemViewMarketDepth_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.targetHitInfo.Column != null)
                {
                    GridControl grd = this.targetHitInfo.Column.View.DataControl as GridControl;
                    if (grd != null)
                    {
                        // The focused row comes from the grid found through the clicked column,
                        // not from grdDetail directly.
                        this.colorChange = grd.GetFocusedRow() as RohitScanDataModel;

                        if (this.colorChange != null)
                        {
                            var scripCode = colorChange.ScripName;
                            var exchange = colorChange.ExchName;
                            // The instrument code is turned into a string without the int
                            // narrowing used by the option chain and mouse handlers.
                            var strScripCode = colorChange.InstrumentCode.ToString();

                            // Nothing is raised when no handler is attached or no row is focused.
                            if (this.OnMarketDepthOpen != null)
                            {
                                this.OnMarketDepthOpen(new MarketWatchItem { ScripName = scripCode, Exchange = exchange, ScripCode = strScripCode });
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise_LogGenerated(this,
                 "RohitScanner --mnuItemViewMarketDepth_Click--" + ex.ToString());
            }
        }

        /// <summary>
        /// ViewGraph window will be opened from here.
        /// </summary>
        private void mnuItemViewGraph_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.targetHitInfo.Column != null)
                {
                    GridControl grd = this.targetHitInfo.Column.View.DataControl as GridControl;
                    if (grd != null)
                    {
                        // The same hit-info and focused-row lookup as market depth, ending in
                        // OnViewGraph.
                        this.colorChange = grd.GetFocusedRow() as RohitScanDataModel;
                        if (this.colorChange != null)
                        {
                            string scripName = this.colorChange.ScripName;
                            string exchName = this.colorChange.ExchName;
                            string scripCode = this.colorChange.InstrumentCode.ToString();
                            if (this.OnViewGraph != null)
                            {
                                this.OnViewGraph(new MarketWatchItem { ScripName = scripName, Exchange = exchName, ScripCode = scripCode });
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise_LogGenerated(this,
                    "RohitScanner --mnuItemViewGraph_Click--" + ex.ToString());
            }
        }

        /// <summary>
        /// Opens the Alert management window and allows adding the Alert from here.
        /// </summary>
        private void mnuItemAddAlert_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.targetHitInfo.Column != null)
                {
                    GridControl grd = this.targetHitInfo.Column.View.DataControl as GridControl;
                    if (grd != null)
                    {
                        // The same lookup again, ending in OnAddAlert.
                        this.colorChange = grd.GetFocusedRow() as RohitScanDataModel;
                        if (this.colorChange != null)
                        {
                            var scripName = this.colorChange.ScripName;
                            var exchName = this.colorChange.ExchName;
                            var scripCode = this.colorChange.InstrumentCode.ToString();
                            if (this.OnAddAlert != null)
                            {
                                this.OnAddAlert(new MarketWatchItem { ScripName = scripName, Exchange = exchName, ScripCode = scripCode });
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise_LogGenerated(this,
                    "RohitScanner --mnuItemAddAlert_Click--" + ex.ToString());
            }
        }

        /// <summary>
        /// Heat Map window will be opened from here.
        /// </summary>
        private void mnuItemHeatMap_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A fresh list each time, so a list already passed to OnHeatMap is never changed
                // afterwards.
                this.ListForHeatMAp = new List<MarketWatchItem>();

                // A missing index selection makes this read throw. The exception is logged and no
                // heat map opens.
                var exchname = (this.cmbIndex.SelectedItem as XCashIndexMaster).IndexName;
                var grd = this.grdDetail;
                for (int i = 0; i < grd.VisibleRowCount; i++)
                {
                    RohitScanDataModel rdata = (RohitScanDataModel)this.grdDetail.GetRow(i);
                    // Every visible row is read by handle, so group rows or empty slots would cast
                    // as null here.
                    if (rdata.InstrumentCode > 0)
                    {
                        // Rows with an instrument code of zero or less are left out, so the heat
                        // map lists only subscribable scrips.
                        this.ListForHeatMAp.Add(
                                new MarketWatchItem()
                                {
                                    Exchange = rdata.ExchName,
                                    ScripName = rdata.ScripName,
                                    ScripCode = rdata.InstrumentCode.ToString()
                                });
                    }
                }
                if (this.OnHeatMap != null)
                {
                    // The first argument is the selected index name, even though the variable is
                    // named exchname.
                    this.OnHeatMap(exchname, this.ListForHeatMAp);
                }
            }
            catch (InvalidOperationException ex)
            {
                // Both catch blocks log with the same prefix, so an InvalidOperationException ends
                // up exactly like any other exception.
                GeneralEvents.Reference.Raise_LogGenerated(this,
                   TTConstants.mnuItemHeatMap_ClickErrorLog + ex.ToString());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise_LogGenerated(this,
                    TTConstants.mnuItemHeatMap_ClickErrorLog + ex.ToString());
            }
        }

        /// <summary>
        /// Chart Book window will be opened from here.
        /// </summary>
        private void mnuItemAddToChartBook_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.ListForHeatMAp = new List<MarketWatchItem>();
                // Runs only when a real data row is focused; group or invalid handles are
                // negative.
                if (this.gvDetail.FocusedRowHandle >= 0 && this.gvDetail.FocusedRowData != null)
                {
                    string exchName = string.Empty;
                    string scripName = string.Empty;

                    // Cells are read by field name from the focused row. Convert.ToString turns a
                    // null cell into an empty string.
                    exchName = Convert.ToString(this.grdDetail.GetCellValue(this.gvDetail.FocusedRowHandle, this.colExch.FieldName));
                    string scripCode = Convert.ToString(this.grdDetail.GetCellValue(this.gvDetail.FocusedRowHandle, this.colScripCode.FieldName));
                    // The chart book key joins exchange and code in that order. The list entries
                    // below join scrip name and exchange instead.
                    scripName = string.Concat(exchName, scripCode);
                    // For example, exchange E and code 7 give the key "E7". Every visible row with
                    // a code above zero is added to the list, whichever row is focused.
                    var grd = this.grdDetail;
                    for (int i = 0; i < grd.VisibleRowCount; i++)
                    {
                        RohitScanDataModel rdata = (RohitScanDataModel)this.grdDetail.GetRow(i);
                        if (rdata.InstrumentCode > 0)
                        {
                            this.ListForHeatMAp.Add(
                                  new MarketWatchItem()
                                  {
                                      Exchange = rdata.ExchName,
                                      ScripName = rdata.ScripName,
                                      ScripCode = string.Concat(rdata.ScripName, rdata.ExchName)
                                  });
                        }
                    }
                    // The list handed over is the freshly built one, so it shares nothing with an
                    // earlier heat map list.
                    this.OnAddToChartBook(this, exchName, scripName, this.ListForHeatMAp);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise_LogGenerated(this,
                    TTConstants.mnuItemAddToChartBook_ClickErrorLog + ex.ToString());
            }
        }

        /// <summary>
        /// SetAs Top Bar event will be Implemented from here.
        /// </summary>
        private void mnuItemSetAsTopBar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Unlike its sibling handlers, this one reads targetHitInfo.Column without
                // checking it. A null column throws, the exception is logged, and no top bar
                // request is raised.
                GridControl grd = this.targetHitInfo.Column.View.DataControl as GridControl;
                if (grd != null)
                {
                    this.colorChange = grd.GetFocusedRow() as RohitScanDataModel;
                    if (this.colorChange != null)
                    {
                        var scripName = this.colorChange.ScripName;
                        var exchName = this.colorChange.ExchName;
                        var scripCode = this.colorChange.InstrumentCode.ToString();
                        if (this.OnSetAsTopBarReq != null)
                        {
                            this.OnSetAsTopBarReq(new MarketWatchItem { ScripName = scripName, Exchange = exchName, ScripCode = scripCode });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise_LogGenerated(this,
                   TTConstants.mnuItemSetAsTopBar_Click + ex.ToString());
            }
        }

        #endregion

        #region Grid Data Save to Excel Format

        /// <summary>
        /// Grid data will be saved to Excel format  
        /// </summary>
        internal void ExportDataToExcel()
        {
            try
            {
                // The export folder is created if it is missing, so that the dialog can open in
                // it.
                DirectoryInfo dir = new DirectoryInfo(FoldersPath.Reference.ExportPath);
                // The export folder is created first so the dialog's initial directory exists.
                if (!dir.Exists)
                {
                    dir.Create();
                }

                // The WinForms SaveFileDialog is shown modally from the WPF control, and the code
                // waits for its result.
                System.Windows.Forms.SaveFileDialog saveFileInfo = new System.Windows.Forms.SaveFileDialog();
                saveFileInfo.Filter = TTConstants.FileType;
                saveFileInfo.InitialDirectory = FoldersPath.Reference.ExportPath;
                // The suggested name already includes the export folder path, with the save-format
                // prefix and the exchange time formatted by the scanner's file time format.
                saveFileInfo.FileName = string.Concat(FoldersPath.Reference.ExportPath, TTConstants.RohitScannerSaveFormat, Constants.ExchangeTime.ToString(TTConstants.RohitScannerFileTimeFormat));
                saveFileInfo.Title = TTConstants.ExportMenuItemHeaderSaveTofile;
                var rs = saveFileInfo.ShowDialog();
                // A cancelled dialog exports nothing and shows no message.
                if (rs == System.Windows.Forms.DialogResult.OK)
                {
                    // A name containing the xlsx extension after its first character gets the xlsx
                    // export; every other name gets the legacy xls export with text values. Only
                    // the xls path shows a confirmation message.
                    if (saveFileInfo.FileName.IndexOf(TTConstants.FileExtension) > 0)
                    {
                        // IndexOf returns -1 when the extension is absent and 0 when the name
                        // starts with it. Both of those take the xls path; only a match further
                        // into the name gives the xlsx export.
                        this.gvDetail.ExportToXlsx(saveFileInfo.FileName);
                    }
                    else
                    {
                        // TextExportMode.Text writes cell values as their displayed text rather
                        // than as typed values, on a sheet named by the scanner constant.
                        var excelOpt = new DevExpress.XtraPrinting.XlsExportOptions(DevExpress.XtraPrinting.TextExportMode.Text, true);

                        excelOpt.SheetName = TTConstants.RohitScannerXlsExportOptionsSheetName;

                        this.gvDetail.ExportToXls(saveFileInfo.FileName.ToString(), excelOpt);
                        var msg = CustomMessageBox.CustomMessageBox.Show(TTConstants.ExportMenuItemHeaderSaveTofileMsg, Constants.ApplicationTitle,
                                            CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                                            CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information,
                                            CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise_LogGenerated(this,
                    TTConstants.ExportDataToExcelErrorLog + ex.ToString());
            }
        }
        #endregion

        #region PlaceOrder Method Imeplementation
        /// <summary>
        /// Places an order of the given type for the selected instrument.
        /// </summary>
        /// <param name="pDetails">instrument</param>
        /// <param name="buySellType">Buy or Sell</param>
        /// <param name="ordTradeTyp">Order Type</param>
        /// <param name="isSam">short sell order</param>
        public void PlaceOrder(PriceDetails pDetails, BuySellType buySellType, Constants.IgOrderType ordTradeTyp, bool isSam)
        {
            try
            {
                // The product code overwrites the scrip name set when the context menu opened
                // before the order request is raised.
                pDetails.ScripName = TTConstants.RohitScannerProductCode;
                // The same details object goes to the order service. A null pDetails, as before
                // the menu ever opened, throws on the line above and is logged.
                OrderServices.OrderTypeRights.PlaceOrder(pDetails, buySellType, ordTradeTyp, isSam);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise_LogGenerated(this,
                    "RohitScanner --PlaceOrder--" + ex.ToString());
            }
        }
        #endregion

        #region Enable-Disable the ContextMenu items necessity ContextMenu Opening.

        /// <summary>
        /// For displaying the context menu on Rohit Scanner.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void grdDetail_ContextMenuOpening(object sender, System.Windows.Controls.ContextMenuEventArgs e)
        {
            try
            {
                // A sender that is not a GridControl with a TableView returns early. The hit info
                // and order details from the previous opening then stay in place.
                GridControl grid = sender as GridControl;
                if (grid == null)
                {
                    return;
                }
                TableView view = grid.View as TableView;
                if (view == null)
                {
                    return;
                }

                // The hit info is captured here for the menu item handlers, which use its column
                // to find the grid and focused row.
                this.targetHitInfo = view.CalcHitInfo((DependencyObject)e.OriginalSource);
                // New details on every opening, so nothing from an earlier row carries over except
                // what the handlers set afterwards.
                this.pDetails = new PriceDetails();

                // With no focused data row, pDetails keeps empty fields and order handlers receive
                // it as is.
                if (this.gvDetail.FocusedRowHandle >= 0)
                {
                    // A null cell makes ToString throw. The exception is logged,
                    // CMSubDisableRownColum is skipped, and the menu keeps its previous item
                    // states.
                    this.pDetails.Exchange = this.grdDetail.GetFocusedRowCellValue(this.colExch).ToString();
                    this.pDetails.ScripCode = Convert.ToString(this.grdDetail.GetFocusedRowCellValue(this.colScripCode).ToString());
                    this.pDetails.ScripName = this.grdDetail.GetFocusedRowCellValue(this.colScrip).ToString();
                }

                // The second argument is the focused scrip name; the switch below looks only at
                // the exchange.
                this.CMSubDisableRownColum(this.pDetails.Exchange, this.pDetails.ScripName);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise_LogGenerated(this,
                    "RohitScanner --grdDetail_ContextMenuOpening--" + ex.ToString());
            }
        }

        /// <summary>
        /// For opening the context menu on Rohit Scanner at the runtime
        /// </summary>
        /// <param name="exchange"></param>
        /// <param name="exchName"></param>
        private void CMSubDisableRownColum(string exchange, string exchName)
        {
            try
            {
                // Menu items are enabled and shown by the exchange of the focused row; exchanges
                // not listed keep whatever state the last opening left.
                switch (exchange)
                {
                    case TTConstants.NSEFO:
                        // For NSEFO, all four bracket items follow the user type and two
                        // Segregation flags. User types other than Dealer, Client and SubBroker
                        // leave them as they were, and mnuAdvanceOrders is not touched here.
                        switch (UserInfo.UserType)
                        {
                            case Constants.UserType.Dealer:
                                if (Segregation.IsBracketOrderEnabled && Segregation.IsBracketOrder_NSEFO_DealerEnabled)
                                {
                                    this.SetBracketOrderVisibility(Visibility.Visible);
                                }
                                else
                                {
                                    this.SetBracketOrderVisibility(Visibility.Collapsed);
                                }
                                break;
                            case Constants.UserType.Client:
                                if (Segregation.IsBracketOrderEnabled && Segregation.IsBracketOrder_NSEFO_ClientEnabled)
                                {
                                    this.SetBracketOrderVisibility(Visibility.Visible);
                                }
                                else
                                {
                                    this.SetBracketOrderVisibility(Visibility.Collapsed);
                                }
                                break;
                            case Constants.UserType.SubBroker:
                                if (Segregation.IsBracketOrderEnabled && Segregation.IsBracketOrder_NSEFO_SubBrokerEnabled)
                                {
                                    this.SetBracketOrderVisibility(Visibility.Visible);
                                }
                                else
                                {
                                    this.SetBracketOrderVisibility(Visibility.Collapsed);
                                }
                                break;
                        }
                        this.rohitScannerContextMenu.mnuItemShortSell.IsEnabled = true;
                        break;
                    case TTConstants.BSEFO:
                        // BSEFO mirrors NSEFO, using the BSEFO-specific bracket flags for each
                        // user type.
                        switch (UserInfo.UserType)
                        {
                            case Constants.UserType.Dealer:
                                if (Segregation.IsBracketOrderEnabled && Segregation.IsBracketOrder_BSEFO_DealerEnabled)
                                {
                                    this.SetBracketOrderVisibility(Visibility.Visible);
                                }
                                else
                                {
                                    this.SetBracketOrderVisibility(Visibility.Collapsed);
                                }
                                break;
                            case Constants.UserType.Client:
                                if (Segregation.IsBracketOrderEnabled && Segregation.IsBracketOrder_BSEFO_ClientEnabled)
                                {
                                    this.SetBracketOrderVisibility(Visibility.Visible);
                                }
                                else
                                {
                                    this.SetBracketOrderVisibility(Visibility.Collapsed);
                                }
                                break;
                            case Constants.UserType.SubBroker:
                                if (Segregation.IsBracketOrderEnabled && Segregation.IsBracketOrder_BSEFO_SubBrokerEnabled)
                                {
                                    this.SetBracketOrderVisibility(Visibility.Visible);
                                }
                                else
                                {
                                    this.SetBracketOrderVisibility(Visibility.Collapsed);
                                }
                                break;
                        }
                        this.rohitScannerContextMenu.mnuItemShortSell.IsEnabled = true;
                        break;
                    case TTConstants.NSE:
                        // NSE hides the buy and sell bracket items but not the bracket stop-loss
                        // pair. Advance orders, Max and BigTradePlus start hidden or disabled, and
                        // the settings below turn them back on.
                        this.rohitScannerContextMenu.mnuBracketOrder.Visibility = Visibility.Collapsed;
                        this.rohitScannerContextMenu.mnuBracketOrderSell.Visibility = Visibility.Collapsed;
                        this.rohitScannerContextMenu.mnuAdvanceOrders.IsEnabled = false;
                        this.rohitScannerContextMenu.mnuItemShortSell.IsEnabled = false;
                        this.rohitScannerContextMenu.mnuBuyMax.Visibility = Visibility.Collapsed;
                        this.rohitScannerContextMenu.mnuSellMax.Visibility = Visibility.Collapsed;
                        this.rohitScannerContextMenu.mnuBuyBigTradePlus.Visibility = Visibility.Collapsed;
                        this.rohitScannerContextMenu.mnuSellBigTradePlus.Visibility = Visibility.Collapsed;

                        // For example, with big trade off and BigTradePlus on, mnuAdvanceOrders
                        // ends enabled, Max stays hidden, and both BigTradePlus items are shown.
                        if (NSESetting.Instance.IsBigTradeApplicable)
                        {
                            this.rohitScannerContextMenu.mnuAdvanceOrders.IsEnabled = true;
                            this.rohitScannerContextMenu.mnuBuyMax.Visibility = Visibility.Visible;
                            this.rohitScannerContextMenu.mnuSellMax.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            this.rohitScannerContextMenu.mnuBuyMax.Visibility = Visibility.Collapsed;
                            this.rohitScannerContextMenu.mnuSellMax.Visibility = Visibility.Collapsed;
                        }

                        if (ECWatchSetting.Instance.IsBigTradePlusApplicable)
                        {
                            this.rohitScannerContextMenu.mnuAdvanceOrders.IsEnabled = true;
                            this.rohitScannerContextMenu.mnuBuyBigTradePlus.Visibility = Visibility.Visible;
                            this.rohitScannerContextMenu.mnuSellBigTradePlus.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            this.rohitScannerContextMenu.mnuBuyBigTradePlus.Visibility = Visibility.Collapsed;
                            this.rohitScannerContextMenu.mnuSellBigTradePlus.Visibility = Visibility.Collapsed;
                        }

                        this.rohitScannerContextMenu.mnuBuyEMF.Visibility = Visibility.Collapsed;
                        this.rohitScannerContextMenu.mnuSellEMF.Visibility = Visibility.Collapsed;
                        break;
                    case TTConstants.BSE:
                        // BSE hides only the buy bracket item. Advance orders need both the
                        // user-option key and the BSE Segregation flag.
                        this.rohitScannerContextMenu.mnuBracketOrder.Visibility = Visibility.Collapsed;
                        this.rohitScannerContextMenu.mnuAdvanceOrders.IsEnabled = false;
                        this.rohitScannerContextMenu.mnuItemShortSell.IsEnabled = false;
                        if (UserInfo.dicUserOption.ContainsKey(TTConstants.BSE_ADVANCE_ORDER))
                        {
                            this.rohitScannerContextMenu.mnuAdvanceOrders.IsEnabled = Segregation.IsAdvanceOrder_BSEEnabled;
                        }
                        else
                        {
                            this.rohitScannerContextMenu.mnuAdvanceOrders.IsEnabled = false;
                        }
                        break;
                    case TTConstants.NCDEX:
                        // NCDEX follows the same key-then-flag rule for advance orders and
                        // disables short sell.
                        this.rohitScannerContextMenu.mnuBracketOrder.Visibility = Visibility.Collapsed;
                        this.rohitScannerContextMenu.mnuAdvanceOrders.IsEnabled = false;
                        this.rohitScannerContextMenu.mnuItemShortSell.IsEnabled = false;
                        if (UserInfo.dicUserOption.ContainsKey(TTConstants.NCDEX_ADVANCE_ORDER))
                        {
                            this.rohitScannerContextMenu.mnuAdvanceOrders.IsEnabled = Segregation.IsAdvanceOrder_NCDEXEnabled;
                        }
                        else
                        {
                            this.rohitScannerContextMenu.mnuAdvanceOrders.IsEnabled = false;
                        }
                        break;
                    case TTConstants.NSECDS:
                        // NSECDS uses the currency advance-order flag, the same one MCXSX uses
                        // below.
                        this.rohitScannerContextMenu.mnuBracketOrder.Visibility = Visibility.Collapsed;
                        this.rohitScannerContextMenu.mnuBracketOrderSell.Visibility = Visibility.Collapsed;
                        this.rohitScannerContextMenu.mnuAdvanceOrders.IsEnabled = false;
                        this.rohitScannerContextMenu.mnuItemShortSell.IsEnabled = false;
                        if (UserInfo.dicUserOption.ContainsKey(TTConstants.NSECDS_ADVANCE_ORDER))
                        {
                            this.rohitScannerContextMenu.mnuAdvanceOrders.IsEnabled = Segregation.IsAdvanceOrder_CurrencyEnabled;
                        }
                        else
                        {
                            this.rohitScannerContextMenu.mnuAdvanceOrders.IsEnabled = false;
                        }
                        break;
                    case TTConstants.MCX:
                        // On MCX, bracket items can be shown only when advance orders are allowed
                        // first. When bracket orders are off, Dealer and Client hide only the buy
                        // item, while SubBroker hides both.
                        this.rohitScannerContextMenu.mnuBuyMax.Visibility = Visibility.Collapsed;
                        this.rohitScannerContextMenu.mnuSellMax.Visibility = Visibility.Collapsed;
                        this.rohitScannerContextMenu.mnuBracketOrder.Visibility = Visibility.Collapsed;
                        this.rohitScannerContextMenu.mnuBracketOrderSell.Visibility = Visibility.Collapsed;
                        this.rohitScannerContextMenu.mnuAdvanceOrders.IsEnabled = false;
                        this.rohitScannerContextMenu.mnuItemShortSell.IsEnabled = false;
                        if (UserInfo.dicUserOption.ContainsKey(TTConstants.MCX_ADVANCE_ORDER))
                        {
                            if (Segregation.IsAdvanceOrder_MCXEnabled)
                            {
                                this.rohitScannerContextMenu.mnuAdvanceOrders.IsEnabled = true;
                                switch (UserInfo.UserType)
                                {
                                    case Constants.UserType.Dealer:
                                        if (Segregation.IsBracketOrderEnabled)
                                        {
                                            if (Segregation.IsBracketOrder_MCX_DealerEnabled)
                                            {
                                                this.rohitScannerContextMenu.mnuBracketOrder.Visibility = Visibility.Visible;
                                                this.rohitScannerContextMenu.mnuBracketOrderSell.Visibility = Visibility.Visible;
                                            }
                                            else
                                            {
                                                this.rohitScannerContextMenu.mnuBracketOrder.Visibility = Visibility.Collapsed;
                                                this.rohitScannerContextMenu.mnuBracketOrderSell.Visibility = Visibility.Collapsed;
                                            }
                                        }
                                        else
                                        {
                                            this.rohitScannerContextMenu.mnuBracketOrder.Visibility = Visibility.Collapsed;
                                        }
                                        break;
                                    case Constants.UserType.Client:
                                        if (Segregation.IsBracketOrderEnabled)
                                        {
                                            if (Segregation.IsBracketOrder_MCX_ClientEnabled)
                                            {
                                                this.rohitScannerContextMenu.mnuBracketOrder.Visibility = Visibility.Visible;
                                                this.rohitScannerContextMenu.mnuBracketOrderSell.Visibility = Visibility.Visible;
                                            }
                                            else
                                            {
                                                this.rohitScannerContextMenu.mnuBracketOrder.Visibility = Visibility.Collapsed;
                                                this.rohitScannerContextMenu.mnuBracketOrderSell.Visibility = Visibility.Collapsed;
                                            }
                                        }
                                        else
                                        {
                                            this.rohitScannerContextMenu.mnuBracketOrder.Visibility = Visibility.Collapsed;
                                        }
                                        break;
                                    case Constants.UserType.SubBroker:
                                        if (Segregation.IsBracketOrderEnabled && Segregation.IsBracketOrder_MCX_SubBrokerEnabled)
                                        {
                                            this.rohitScannerContextMenu.mnuBracketOrder.Visibility = Visibility.Visible;
                                            this.rohitScannerContextMenu.mnuBracketOrderSell.Visibility = Visibility.Visible;
                                        }
                                        else
                                        {
                                            this.rohitScannerContextMenu.mnuBracketOrder.Visibility = Visibility.Collapsed;
                                            this.rohitScannerContextMenu.mnuBracketOrderSell.Visibility = Visibility.Collapsed;
                                        }
                                        break;
                                }
                            }
                            else
                            {
                                this.rohitScannerContextMenu.mnuAdvanceOrders.IsEnabled = false;
                            }
                        }
                        else
                        {
                            this.rohitScannerContextMenu.mnuAdvanceOrders.IsEnabled = false;
                        }
                        break;
                    case TTConstants.MCXSX:
                        // MCXSX shares the currency advance-order flag with NSECDS but checks its
                        // own user-option key.
                        this.rohitScannerContextMenu.mnuBracketOrder.Visibility = Visibility.Collapsed;
                        this.rohitScannerContextMenu.mnuBracketOrderSell.Visibility = Visibility.Collapsed;
                        this.rohitScannerContextMenu.mnuAdvanceOrders.IsEnabled = false;
                        this.rohitScannerContextMenu.mnuItemShortSell.IsEnabled = false;
                        if (UserInfo.dicUserOption.ContainsKey(TTConstants.MCXSX_ADVANCE_ORDER))
                        {
                            this.rohitScannerContextMenu.mnuAdvanceOrders.IsEnabled = Segregation.IsAdvanceOrder_CurrencyEnabled;
                        }
                        else
                        {
                            this.rohitScannerContextMenu.mnuAdvanceOrders.IsEnabled = false;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // A failure partway through leaves some items updated and others in their previous
                // state.
                GeneralEvents.Reference.Raise_LogGenerated(this,
                    "RohitScanner --CMSubDisableRownColum--" + ex.ToString());
            }
        }

        /// <summary>
        /// Shows or hides the bracket order menu items.
        /// </summary>
        /// <param name="visibility"></param>
        private void SetBracketOrderVisibility(Visibility visibility)
        {
            // All four bracket and bracket-TSL items are toggled together, so buy and sell always
            // match.
            this.rohitScannerContextMenu.mnuBracketOrder.Visibility = visibility;
            this.rohitScannerContextMenu.mnuBracketOrderSell.Visibility = visibility;
            this.rohitScannerContextMenu.mnuBktTSLOrderBuy.Visibility = visibility;
            this.rohitScannerContextMenu.mnuBktTSLOrderSell.Visibility = visibility;
        }
        #endregion

        #region timer
        /// <summary>
        /// checks every second whether the scan has to be run again
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void updateScan_Tick(object sender, EventArgs e)
        {
            try
            {
                // The flag is set in the constructor. Ticks keep coming every second for as long
                // as the timer runs, so this check is the only gate on whether a tick can start a
                // scan.
                if (Constants.IsRohitScannerCallWatchOpen)
                {
                    // The automatic rerun happens only while the first signal entry is selected;
                    // any other selection leaves rescanning to the Show button.
                    if (this.cmbSignal.SelectedIndex == 0)
                    {
                        // CalculateTimeHourly advances its counters when called, so while another
                        // signal is selected the schedule does not move at all.
                        if (this.CalculateTimeHourly())
                        {
                            // A due scan goes through the same Show path as the button, clearing
                            // the grid and disabling the controls until data arrives.
                            this.btnShow_Click(null, null);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise_LogGenerated(this,
                   "updateScan_Tick--" + ex.ToString());
            }
        }

        /// <summary>
        /// tells whether the scan is due during market hours
        /// </summary>
        /// <returns></returns>
        public bool CalculateTimeHourly()
        {
            try
            {
                // Each exchange date is formatted and parsed back before the trading-date lookup.
                // A lookup result equal to today's date means today is a trading day.
                string exchange = Exchange.NSE.ToString();
                DateTime exchangeDate = Constants.ExchangeTime.Date;
                // The scan can be due only when the exchange time's date is a trading date for NSE
                // or for BSE; on other days every tick returns false without touching the
                // counters.
                if (ExchangeDetails.GetTradingDate(exchange, Convert.ToDateTime(exchangeDate.ToString(TTConstants.ExchangeDateFormat))) == Constants.ExchangeTime.Date
                    || ExchangeDetails.GetTradingDate(Exchange.BSE.ToString(), Convert.ToDateTime(Constants.ExchangeTime.Date.ToString(TTConstants.ExchangeDateFormat))) == Constants.ExchangeTime.Date)
                {
                    this.openTimeMin = ExchangeDetails.MinFromMarketOpenTime(Exchange.NSE.ToString());
                    this.closeTimeMIn = ExchangeDetails.MinFromMarketcloseTime(Exchange.NSE.ToString());
                    // Seconds are dropped, so every tick within one minute sees the same value.
                    // For example, 09:15:40 gives 555.
                    this.totalMinToOpen = (int)Constants.ExchangeTime.TimeOfDay.TotalMinutes;
                    // The window is inclusive at both ends, so a tick in the exact opening minute
                    // or the exact closing minute counts as market hours; only NSE timings are
                    // used, even when the day is a trading day on BSE alone.
                    if (this.totalMinToOpen >= this.openTimeMin && this.totalMinToOpen <= this.closeTimeMIn)
                    {
                        // someOPen stays 1 until the first scheduled run has passed, so the first
                        // target is recomputed on every tick as open + MINUTE_TO_REPEAT + 60.
                        // MINUTE_TO_REPEAT is compared against minutes of the day, so with an open
                        // at 555 the first target is 555 + 3600 + 60 = 4215. That is beyond the
                        // 1440 minutes in a day, so the target is not reached within the session.
                        if (this.someOPen == 1)
                        {
                            this.otherSignalCount = this.openTimeMin + MINUTE_TO_REPEAT + 60;
                        }
                        // Once the target is reached or passed it moves forward by
                        // MINUTE_TO_REPEAT. The scan is signalled only when the current minute
                        // equals the target exactly; a later minute advances the target without a
                        // scan.
                        if (this.totalMinToOpen >= this.otherSignalCount)
                        {
                            // The timer ticks every second, so an exact-minute match can happen on
                            // several consecutive ticks. After the first match the target moves
                            // on, which limits it to one trigger per target.
                            if (this.totalMinToOpen == this.otherSignalCount)
                            {
                                this.otherSignalCount += MINUTE_TO_REPEAT;
                                this.someOPen = this.someOPen + 1;
                                return true;
                            }
                            else
                            {
                                this.otherSignalCount += MINUTE_TO_REPEAT;
                                this.someOPen = this.someOPen + 1;
                            }
                        }
                        return false;
                    }
                    // Outside market hours the result is false, and the target and someOPen stay
                    // unchanged.
                    return false;
                }
                return false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise_LogGenerated(this,
                    "CalculateTimeHourly" + ex.ToString());
                // Errors count as not due, so a failing time lookup never starts a scan.
                return false;
            }
        }

        #endregion

        private void gvDetail_ShowGridMenu(object sender, DevExpress.Xpf.Grid.GridMenuEventArgs e)
        {
            try
            {
                // Only column header menus are filtered; row and other grid menus keep all their
                // entries.
                if (e.MenuType != GridMenuType.Column)
                {
                    return;
                }
                for (int i = 0; i < e.Customizations.Count; i++)
                {
                    // Only the LTP and Scrip column menu entries stay visible; the column captions
                    // must match these constants exactly.
                    e.Customizations[i].Visible = contextMenuColumns.Contains(e.Customizations[i].MenuCaption);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise_LogGenerated(this,
                   "RohitScanner -- gvDetail_ShowGridMenu - " + ex);
            }
        }

        #region Signal Expression Changed
        /// <summary>
        /// This applies the same NIFTY_FUT default as RefreshData, and the two must stay in step.
        /// When several groups contain it, the last one scanned is selected.
        /// </summary>
        private void tvConditions_Initialized(object sender, EventArgs e)
        {
            try
            {
                // Holds the tree so RefreshData can rebind its items later.
                this.tvConditions = (TreeView)sender;
                if (!this.logoExpand)
                {
                    //bydefault nifty future selection
                    foreach (var outerMarket in this.vmRohitScanner.IndexList)
                    {
                        foreach (var innerMarket in outerMarket.StocksList)
                        {
                            foreach (var stock in innerMarket.StocksList)
                            {
                                if (stock.IndexName.Trim() == TTConstants.NIFTY_FUT)
                                {
                                    List<XCashIndexMaster> lst = new List<XCashIndexMaster>();
                                    lst.Add(stock);
                                    this.cmbIndex.ItemsSource = lst;
                                    this.cmbIndex.SelectedItem = stock;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise_LogGenerated(this,
                    "RohitScanner->" + TTConstants.RTNFSTV_MOUSELEFT + ex.ToString());
            }
        }

        private void tvConditions_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // A leaf index (no StocksList) is selected within the current items; a group
                // replaces the combo items so that the whole group becomes the selection.
                if ((this.tvConditions.SelectedItem as XCashIndexMaster).StocksList == null)
                {
                    this.cmbIndex.SelectedItem = this.tvConditions.SelectedItem as XCashIndexMaster;
                }
                else
                {
                    List<XCashIndexMaster> lst = new List<XCashIndexMaster>();
                    lst.Add(this.tvConditions.SelectedItem as XCashIndexMaster);
                    this.cmbIndex.ItemsSource = lst;
                    this.cmbIndex.SelectedItem = this.tvConditions.SelectedItem;
                }
                // The drop-down is closed once the choice is applied, and Show is re-enabled for
                // it.
                this.cmbIndex.IsDropDownOpen = false;
                // A new choice re-enables Show even while a scan is still pending.
                this.btnShow.IsEnabled = true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise_LogGenerated(this,
                   "RohitScanner->" + TTConstants.RTNFSTV_MOUSE + ex.ToString());
            }
        }
        private void Popup_Initialized(object sender, EventArgs e)
        {
            // Keeps the popup from initialisation so the drop-down handler can read its state.
            this.popup = (Popup)sender;
        }

        private void cmbIndex_DropDownOpened(object sender, EventArgs e)
        {
            bool isopen = this.popup.IsOpen;
        }
        #endregion
        private ScrollViewer GetScrollViewer()
        {
            // Returns the scroll owner of the grid's scroll presenter, or null when the scroll
            // element is not a ScrollContentPresenter.
            ScrollContentPresenter presenter = this.gvDetail.ScrollElement as ScrollContentPresenter;
            return presenter == null ? null : presenter.ScrollOwner;
        }

        private void GrdDetail_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Only single clicks open depth; the second click of a double click has a
                // ClickCount of 2 and goes to the double-click handler instead.
                if (e.ClickCount == 1)
                {
                    // The first click of a double click also has ClickCount 1. With both settings
                    // on, a double click therefore requests depth first and then the chart.
                    if (SettingsService.GeneralSettings.ShowBest5Bid)
                    {
                        this.SendScritMessage(Constants.ActionName.LTPDEPTHBROADCAST);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise_LogGenerated(this,
                    "RohitScanner --GrdDetail_MouseLeftButtonDown--" + ex.ToString());
            }
        }

        private void GrdDetail_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // The chart opens on double click only when the ShowChart setting is on.
                if (SettingsService.GeneralSettings.ShowChart)
                {
                    this.SendScritMessage(Constants.ActionName.BSEFO_VIEWCHART);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise_LogGenerated(this,
                    "RohitScanner --GrdDetail_MouseDoubleClick--" + ex.ToString());
            }
        }

        /// <summary>
        /// Opens the chart or the market depth of the focused row.
        /// </summary>
        /// <param name="action"></param>
        private void SendScritMessage(Constants.ActionName action = Constants.ActionName.NONE)
        {
            try
            {
                // Only the chart and depth actions do anything; NONE and other values are ignored.
                if (action == Constants.ActionName.BSEFO_VIEWCHART || action == Constants.ActionName.LTPDEPTHBROADCAST)
                {
                    // No focused data row means no event is raised.
                    RohitScanDataModel dataMod = this.grdDetail.GetFocusedRow() as RohitScanDataModel;
                    if (dataMod != null)
                    {
                        MarketWatchItem mktItem = new MarketWatchItem();
                        mktItem.ScripName = dataMod.ScripName;
                        mktItem.Exchange = dataMod.ExchName;
                        // The instrument code is narrowed to int before use as the scrip code
                        // string.
                        int off = (int)dataMod.InstrumentCode;
                        mktItem.ScripCode = off.ToString();
                        // Each action raises only its own event, and only when that event has a
                        // handler.
                        if (action == Constants.ActionName.BSEFO_VIEWCHART && this.OnViewGraph != null)
                        {
                            this.OnViewGraph(mktItem);
                        }
                        else if (action == Constants.ActionName.LTPDEPTHBROADCAST && this.OnMarketDepthOpen != null)
                        {
                            this.OnMarketDepthOpen(mktItem);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise_LogGenerated(this,
                   "RohitScanner --ExecRowDoubleClickAction--" + ex.ToString());
            }
        }

        #endregion Methods
    }
}
#endregion Interaction Logic of RohitScanner
