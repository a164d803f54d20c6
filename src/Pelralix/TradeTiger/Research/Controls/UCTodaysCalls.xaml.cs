/*
 * Shows the day's research calls in a DevExpress grid, filtered by a status combo, and updates
 * each row from incoming ticks. LoadData runs on the UI dispatcher, rebuilds lstRafreshData from
 * the research holders' call lists and binds it to the grid. Enqueue hands ticks to a background
 * thread that matches each tick to rows by scrip and exchange code, then writes the tick's LTP and
 * TotalTradedQty into those rows through the dispatcher. Context-menu, click and double-click
 * handlers turn the selected rows into outward events (add scrip, close, update, chart, market
 * depth) or into direct actions such as placing an order, saving or removing a layout, or
 * exporting to xls. lstRafreshData is shared by the UI thread and the worker, and it is locked
 * when cleared and when searched.
 */
#pragma warning disable 1591
namespace Pelralix.TradeTiger.Research.Controls
{
    #region Using Directives
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Media.Imaging;
    using System.Threading;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Tools;
    using Pelralix.TradeTiger.DataModel;
    using System.Windows.Threading;
    using System.IO;
    using DevExpress.Xpf.Grid;
    using DevExpress.XtraPrinting;
    using Pelralix.TradeTiger.OrderServices;
    using Pelralix.TradeTiger.CustomMessageBox;
    using Pelralix.TradeTiger.Global.UAT;
    #endregion

    /// <summary>
    /// Interaction logic for UCTodaysCalls.xaml
    /// </summary>
    public partial class UCTodaysCalls : System.Windows.Controls.UserControl
    {
        #region Class Member Declarations
        /// <summary>
        /// Ticks pushed in by Enqueue and taken one at a time by WorkerThread. This queue is the
        /// only hand-off between tick producers and the grid rows.
        /// </summary>
        Global.CQueue<Tick> _qTick = new Global.CQueue<Tick>("UCTodaysCalls");
        /// <summary>
        /// The list bound to the grid as ItemsSource and searched by WorkerThread for rows that
        /// match a tick. LoadData clears and refills this same instance, so the worker and the UI
        /// thread always see one shared list.
        /// </summary>
        List<SimpleResearchCall> lstRafreshData = new List<SimpleResearchCall>();
        /// <summary>
        /// Market-watch items built from the rows of a status-0 load. They are passed to
        /// OrdersLib.SendMWInfo there, and again by UserControl_Loaded when the combo is already at
        /// index 0.
        /// </summary>
        List<Global.MarketWatchItem> lstMarwtWatchItem = new List<Global.MarketWatchItem>();
        /// <summary>
        /// Context menu used by the grid. Its items are wired to this control's handlers in the
        /// constructor, and their visibility is reshaped in gridControl_ContextMenuOpening.
        /// </summary>
        Pelralix.TradeTiger.MenuContainer.ResContextMenuControl resMenus;
        /// <summary>
        /// Runs WorkerThread for as long as the process lives. It is a background thread, so it
        /// does not keep the process alive on exit.
        /// </summary>
        System.Threading.Thread _threadUI;
        #endregion

        #region Events/Delegates

        /// <summary>
        /// Raised with a sender text and a list of market-watch items; AddRandomScrip passes
        /// "RandomScrip" as the sender.
        /// </summary>
        public delegate void OnAddScripHandler(string sender, List<Global.MarketWatchItem> e);
        /// <summary>
        /// Static, so one handler list is shared by every instance of this control, and any
        /// instance's AddRandomScrip reaches every subscriber.
        /// </summary>
        static OnAddScripHandler m_OnAddScrip;
        public static event OnAddScripHandler OnAddScrip
        {
            // Subscribes without a lock. It reads the current list, combines the new handler into
            // it, and publishes the result with CompareExchange only if no other thread changed
            // the field in the meantime; otherwise it loops with the newer list. Example: two
            // threads adding A and B at once both start from null; one wins, and the other sees a
            // changed field and retries onto the winner's list, so neither handler is lost.
            add
            {
                OnAddScripHandler handler = m_OnAddScrip;
                OnAddScripHandler handler2;
                do
                {
                    handler2 = handler;
                    OnAddScripHandler value2 = (OnAddScripHandler)System.Delegate.Combine(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange<OnAddScripHandler>(ref m_OnAddScrip, value2, handler2);
                }
                while (handler != handler2);
            }
            // Same compare-and-swap loop as add, using Delegate.Remove. Removing a handler that
            // was never added leaves the list unchanged, and the loop ends after one pass when no
            // other thread intervenes.
            remove
            {
                OnAddScripHandler handler = m_OnAddScrip;
                OnAddScripHandler handler2;
                do
                {
                    handler2 = handler;
                    OnAddScripHandler value2 = (OnAddScripHandler)System.Delegate.Remove(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange<OnAddScripHandler>(ref m_OnAddScrip, value2, handler2);
                }
                while (handler != handler2);
            }
        }

        /// <summary>
        /// Raised by SendChartRequest with this control as sender and an OrderEventArgs holding the
        /// exchange code, the token and the line-chart title constant.
        /// </summary>
        public delegate void OnGraphViewHandler(object sender, OrderEventArgs e);
        public event OnGraphViewHandler OnGraphView;

        /// <summary>
        /// Raised by GeneratedActiveResearchUpReq once the call passes its checks.
        /// </summary>
        public delegate void OnUpdateCallHandler(AdvancedResearchCall e);
        public event OnUpdateCallHandler OnUpdateCall;

        /// <summary>
        /// Raised by GeneratedActiveResearchREQ with the call and the ResearchUniqueID list built
        /// in mnuItemCloseCall_Click.
        /// </summary>
        public delegate void OnCloseCallHandler(AdvancedResearchCall e, List<string> lstResUnqID);
        public event OnCloseCallHandler OnCloseCall;

        /// <summary>
        /// Raised by SendMarketDepthRequest on each left click over a data row.
        /// </summary>
        public delegate void OnMarketDepthHandler(object sender, OrderEventArgs e);
        public event OnMarketDepthHandler OnMarketDepth;
        #endregion

        #region Constructor
        /// <summary>
        /// Builds the worker thread and the context menu, attaches every menu handler and assigns
        /// the menu to the grid, then starts the thread. Any exception here is logged and
        /// swallowed. If it happens before Start, the thread never runs and queued ticks are never
        /// applied.
        /// </summary>
        public UCTodaysCalls()
        {
            InitializeComponent();
            try
            {
                _threadUI = new System.Threading.Thread(WorkerThread);
                _threadUI.Name = "UCTodaysCalls_UIThread";
                _threadUI.IsBackground = true;

                resMenus = new Pelralix.TradeTiger.MenuContainer.ResContextMenuControl();

                this.resMenus.mnuItemActOnCall.Click += new RoutedEventHandler(mnuItemActOnCall_Click);
                this.resMenus.mnuItemUpdateCall.Click += new RoutedEventHandler(mnuItemUpdateCall_Click);
                this.resMenus.mnuItemCloseCall.Click += new RoutedEventHandler(mnuItemCloseCall_Click);
                this.resMenus.mnuAddScrip.Click += new RoutedEventHandler(mnuAddScrip_Click);
                this.resMenus.mnuAddAllScrip.Click += new RoutedEventHandler(mnuAddAllScrip_Click);
                this.resMenus.mnuSaveLayout.Click += new RoutedEventHandler(mnuSaveLayout_Click);
                this.resMenus.mnuRemoveLayout.Click += new RoutedEventHandler(mnuRemoveLayout_Click);
                this.resMenus.mnuItemSaveReport.Click += new RoutedEventHandler(mnuItemSaveReport_Click);
                this.gridControl.ContextMenu = resMenus.cmResearch;
                // Started last, after the menu wiring. The thread reads ticks even before the
                // first LoadData and discards them while lstRafreshData is empty.
                _threadUI.Start();
            }
            catch (System.Exception err)
            {
                GeneralEvents.RaiseErrorLogEvent(Global.Utility.GetCurrentMethodName(), err);
            }
        }
        #endregion
        /// <summary>
        /// Every change of the status combo reloads the grid. UserControl_Loaded relies on this: it
        /// sets SelectedIndex to 0 to trigger the first load.
        /// </summary>
        void cboStatus_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {           
            LoadData();
        }
        #region Private Methods

        /// <summary>
        /// Builds market-watch items from grid rows and raises the static OnAddScrip. With isAddAll
        /// it walks every visible row; otherwise it takes only the selected row handles. Each item
        /// copies Exchange, ScripName and ScripCode (as Token) and derives ExchangeCode from the
        /// exchange. A failure part-way through a loop is logged, and the items gathered up to that
        /// point are still sent.
        /// </summary>
        void AddRandomScrip(bool isAddAll)
        {
            try
            {
                List<Global.MarketWatchItem> lstMwItems = new List<Global.MarketWatchItem>();

                if (isAddAll == true)
                {
                    try
                    {
                        for (int i = 0; i < gridControl.VisibleRowCount; i++)
                        {
                            int rowHandle = gridControl.GetRowHandleByVisibleIndex(i);
                            // Negative handles from GetRowHandleByVisibleIndex are not data rows,
                            // so they are skipped before the cast to SimpleResearchCall.
                            if (rowHandle < 0) continue;
                            SimpleResearchCall objAdvancedResearchCall = (SimpleResearchCall)gridControl.GetRow(rowHandle);

                            Global.MarketWatchItem mwitem = new Pelralix.TradeTiger.Global.MarketWatchItem();
                            mwitem.Exchange = objAdvancedResearchCall.Exchange;
                            mwitem.ExchangeCode = Global.Utility.GetExchangeCode(objAdvancedResearchCall.Exchange).ToString();
                            mwitem.ScripName = objAdvancedResearchCall.ScripName;
                            mwitem.Token = objAdvancedResearchCall.ScripCode;
                            lstMwItems.Add(mwitem);
                        }
                    }
                    catch (System.Exception err1)
                    {
                        GeneralEvents.RaiseErrorLogEvent(Global.Utility.GetCurrentMethodName(), ExceptionUtility.FormatExceptionMessage(err1));
                    }
                }
                else
                {
                    try
                    {
                        foreach (int index in gridView.GetSelectedRowHandles())
                        {
                            SimpleResearchCall objAdvancedResearchCall = (SimpleResearchCall)gridControl.GetRow(index);

                            Global.MarketWatchItem mwitem = new Pelralix.TradeTiger.Global.MarketWatchItem();
                            mwitem.Exchange = objAdvancedResearchCall.Exchange;
                            mwitem.ExchangeCode = Global.Utility.GetExchangeCode(objAdvancedResearchCall.Exchange).ToString();
                            mwitem.ScripName = objAdvancedResearchCall.ScripName;
                            mwitem.Token = objAdvancedResearchCall.ScripCode;
                            lstMwItems.Add(mwitem);
                        }
                    }
                    catch (System.Exception err1)
                    {
                        GeneralEvents.RaiseErrorLogEvent(Global.Utility.GetCurrentMethodName(), ExceptionUtility.FormatExceptionMessage(err1));
                    }
                }

                // Nothing is raised when no item was built, for example when no row is selected or
                // the first row already failed.
                if (lstMwItems.Count > 0)
                {
                    if (m_OnAddScrip != null)
                        m_OnAddScrip("RandomScrip", lstMwItems);
                }
            }
            catch (System.Exception err)
            {
                GeneralEvents.RaiseErrorLogEvent(Global.Utility.GetCurrentMethodName(), err);
            }
        }
        /// <summary>
        /// Formats numeric text to two decimals and returns any other text as is. Example: "1234.5"
        /// parses, goes through decimal and becomes "1234.50"; "1500" becomes "1500.00"; text that
        /// fails double.TryParse comes back unchanged.
        /// </summary>
        static string RemoveSymbol(string strPrice)
        {
            if (double.TryParse(strPrice, out double dPrice))
                return string.Format("{0:0.00}", Convert.ToDecimal(dPrice.ToString()));
            return strPrice;
        }

        /// <summary>
        /// Endless loop on the background thread. It takes a tick, finds the rows whose ScripCode
        /// and exchange code match it, and writes the tick's values into those rows on the UI
        /// thread. An error for one tick is logged, and the loop continues with the next tick.
        /// </summary>
        private void WorkerThread()
        {
            while (true)
            {
                try
                {
                    Tick currTick = _qTick.Dequeue();

                    // With no rows loaded there is nothing to match, so the tick is dropped rather
                    // than kept for later.
                    if (lstRafreshData.Count == 0)
                    {
                        currTick = null; continue;
                    }
                    IEnumerable<SimpleResearchCall> resCallScrip;
                    lock (lstRafreshData)
                    {
                        // A row matches when its scrip code equals the tick's ScripName and its
                        // exchange code equals the tick's ExchCode. Both comparisons ignore case.
                        resCallScrip = lstRafreshData.Where(e => (e.ScripCode.ToUpper() == currTick.ScripName.ToUpper() && Global.Utility.GetExchangeCode(e.Exchange).ToString().ToLower() == currTick.ExchCode.ToLower()));
                    }
                    // Ticks for scrips that are not in the grid stop here, so only matching ticks
                    // cost a dispatcher round trip.
                    if (resCallScrip.Count() == 0)
                        continue;

                    // Dispatcher.Invoke is synchronous: the worker waits until the UI thread has
                    // applied this tick before it dequeues the next one, so updates reach the rows
                    // in queue order.
                    Global.Utility.WPFParent.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(delegate
                    {
                        foreach (var obj in resCallScrip)
                        {
                            // Each row has its own try, so a failing row is logged and the
                            // remaining matches still get the tick.
                            try
                            {
                                lock (obj)
                                {
                                    // Both values go through RemoveSymbol, so they are shown with
                                    // two decimals; for example, an LTP of 1234.5 shows as
                                    // "1234.50".
                                    obj.CMP = RemoveSymbol(currTick.LTP.ToString());
                                    obj.TotalQtyTraded = RemoveSymbol(currTick.TotalTradedQty.ToString());
                                }
                            }
                            catch (System.Exception err2)
                            {
                                GeneralEvents.RaiseErrorLogEvent(this.GetType().Name + ".Info", err2);
                            }
                        }
                    }));

                }
                catch (System.Exception e)
                {
                    GeneralEvents.RaiseErrorLogEvent(Global.Utility.GetCurrentMethodName(), e);
                }
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Only queues the tick; the matching and the grid update happen later on WorkerThread.
        /// </summary>
        public void Enqueue(Tick currTick)
        {
            _qTick.Enqueue(currTick);
        }

        /// <summary>
        /// Rebuilds the grid's rows for the status chosen in cboStatus from the same 17 research
        /// holders' call lists. Index 0 uses GetClosedResearchCalls, index 1
        /// GetRunningResearchCalls and index 2 GetAllResearchCalls. Any other index, such as -1
        /// when nothing is selected, matches no case and leaves the grid bound to an empty list.
        /// The work runs through Dispatcher.Invoke, so callers on other threads wait until it is
        /// done.
        /// </summary>
        public void LoadData()
        {
            try
            {
                if (gridControl == null)
                    return;

                // Today's exchange date as day/month/year text. The filters compare each call's
                // dates formatted the same way, so the time of day plays no part.
                string sCurDate = Constants.ExchangeTime.ToString("dd/MM/yyyy");
                Global.Utility.WPFParent.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(delegate
                {
                    lock (lstRafreshData)
                    {
                        // Clearing takes the same lock on the list that WorkerThread takes when it
                        // searches it.
                        lstRafreshData.Clear();
                    }
                    int selectedIndex = this.cboStatus.SelectedIndex;
                    switch (selectedIndex)
                    {
                        case 0:
                            // Only the status-0 load also builds market-watch items and sends them
                            // with SendMWInfo.
                            lstRafreshData.AddRange(GetClosedResearchCalls(ResearchMaster.OBJResearchMasterHolder.objResIntraday.ResearchCalls, sCurDate));
                            lstRafreshData.AddRange(GetClosedResearchCalls(ResearchMaster.OBJResearchMasterHolder.objResIntradayComm.ResearchCalls, sCurDate));
                            lstRafreshData.AddRange(GetClosedResearchCalls(ResearchMaster.OBJResearchMasterHolder.objResMomentum.ResearchCalls, sCurDate));
                            lstRafreshData.AddRange(GetClosedResearchCalls(ResearchMaster.OBJResearchMasterHolder.objResMomentumComm.ResearchCalls, sCurDate));
                            lstRafreshData.AddRange(GetClosedResearchCalls(ResearchMaster.OBJResearchMasterHolder.objResBTST.ResearchCalls, sCurDate));
                            lstRafreshData.AddRange(GetClosedResearchCalls(ResearchMaster.OBJResearchMasterHolder.objResNiftyDerivatives.ResearchCalls, sCurDate));
                            lstRafreshData.AddRange(GetClosedResearchCalls(ResearchMaster.OBJResearchMasterHolder.objResPositional.ResearchCalls, sCurDate));
                            lstRafreshData.AddRange(GetClosedResearchCalls(ResearchMaster.OBJResearchMasterHolder.objResPositionalComm.ResearchCalls, sCurDate));
                            lstRafreshData.AddRange(GetClosedResearchCalls(ResearchMaster.OBJResearchMasterHolder.objResSmartTrade250.ResearchCalls, sCurDate));
                            lstRafreshData.AddRange(GetClosedResearchCalls(ResearchMaster.OBJResearchMasterHolder.objResSmartTrade500.ResearchCalls, sCurDate));
                            lstRafreshData.AddRange(GetClosedResearchCalls(ResearchMaster.OBJResearchMasterHolder.objResSmartTradeIdeas.ResearchCalls, sCurDate));
                            lstRafreshData.AddRange(GetClosedResearchCalls(ResearchMaster.OBJResearchMasterHolder.objResSmartTradeMega.ResearchCalls, sCurDate));
                            lstRafreshData.AddRange(GetClosedResearchCalls(ResearchMaster.OBJResearchMasterHolder.objResMID.ResearchCalls, sCurDate));
                            lstRafreshData.AddRange(GetClosedResearchCalls(ResearchMaster.OBJResearchMasterHolder.objResDerivativeIdea.ResearchCalls, sCurDate));
                            lstRafreshData.AddRange(GetClosedResearchCalls(ResearchMaster.OBJResearchMasterHolder.objResCommDTC.ResearchCalls, sCurDate));
                            lstRafreshData.AddRange(GetClosedResearchCalls(ResearchMaster.OBJResearchMasterHolder.objResAlphaDelivery.ResearchCalls, sCurDate));
                            lstRafreshData.AddRange(GetClosedResearchCalls(ResearchMaster.OBJResearchMasterHolder.objResPremiumTechnicalView.ResearchCalls, sCurDate));

                            // One market-watch item per loaded row. A row that throws, for example
                            // on a null ScripName, is logged and skipped, and the other rows are
                            // still added.
                            foreach (SimpleResearchCall rc in lstRafreshData)
                            {
                                try
                                {
                                    Global.MarketWatchItem mwitem = new Pelralix.TradeTiger.Global.MarketWatchItem();
                                    mwitem.Exchange = rc.Exchange;
                                    mwitem.ExchangeCode = Global.Utility.GetExchangeCode(rc.Exchange).ToString();
                                    mwitem.ScripName = rc.ScripName.ToString();
                                    mwitem.Token = rc.ScripCode.ToString();
                                    lstMarwtWatchItem.Add(mwitem);
                                }
                                catch (System.Exception err2)
                                {
                                    GeneralEvents.RaiseErrorLogEvent(Global.Utility.GetCurrentMethodName(), err2);
                                }
                            }
                            // Sends the whole lstMarwtWatchItem list with the RR constant.
                            OrdersLib.SendMWInfo(ResearchMaster.OBJResearchMasterHolder, Global.ApiConstants.RR, lstMarwtWatchItem);
                            break;
                        case 1:
                            lstRafreshData.AddRange(GetRunningResearchCalls(ResearchMaster.OBJResearchMasterHolder.objResIntraday.ResearchCalls, sCurDate));
                            lstRafreshData.AddRange(GetRunningResearchCalls(ResearchMaster.OBJResearchMasterHolder.objResIntradayComm.ResearchCalls, sCurDate));
                            lstRafreshData.AddRange(GetRunningResearchCalls(ResearchMaster.OBJResearchMasterHolder.objResMomentum.ResearchCalls, sCurDate));
                            lstRafreshData.AddRange(GetRunningResearchCalls(ResearchMaster.OBJResearchMasterHolder.objResMomentumComm.ResearchCalls, sCurDate));
                            lstRafreshData.AddRange(GetRunningResearchCalls(ResearchMaster.OBJResearchMasterHolder.objResBTST.ResearchCalls, sCurDate));
                            lstRafreshData.AddRange(GetRunningResearchCalls(ResearchMaster.OBJResearchMasterHolder.objResNiftyDerivatives.ResearchCalls, sCurDate));
                            lstRafreshData.AddRange(GetRunningResearchCalls(ResearchMaster.OBJResearchMasterHolder.objResPositional.ResearchCalls, sCurDate));
                            lstRafreshData.AddRange(GetRunningResearchCalls(ResearchMaster.OBJResearchMasterHolder.objResPositionalComm.ResearchCalls, sCurDate));
                            lstRafreshData.AddRange(GetRunningResearchCalls(ResearchMaster.OBJResearchMasterHolder.objResSmartTrade250.ResearchCalls, sCurDate));
                            lstRafreshData.AddRange(GetRunningResearchCalls(ResearchMaster.OBJResearchMasterHolder.objResSmartTrade500.ResearchCalls, sCurDate));
                            lstRafreshData.AddRange(GetRunningResearchCalls(ResearchMaster.OBJResearchMasterHolder.objResSmartTradeIdeas.ResearchCalls, sCurDate));
                            lstRafreshData.AddRange(GetRunningResearchCalls(ResearchMaster.OBJResearchMasterHolder.objResSmartTradeMega.ResearchCalls, sCurDate)); 
                            lstRafreshData.AddRange(GetRunningResearchCalls(ResearchMaster.OBJResearchMasterHolder.objResMID.ResearchCalls, sCurDate));
                            lstRafreshData.AddRange(GetRunningResearchCalls(ResearchMaster.OBJResearchMasterHolder.objResDerivativeIdea.ResearchCalls, sCurDate));
                            lstRafreshData.AddRange(GetRunningResearchCalls(ResearchMaster.OBJResearchMasterHolder.objResCommDTC.ResearchCalls, sCurDate));
                            lstRafreshData.AddRange(GetRunningResearchCalls(ResearchMaster.OBJResearchMasterHolder.objResAlphaDelivery.ResearchCalls, sCurDate));
                            lstRafreshData.AddRange(GetRunningResearchCalls(ResearchMaster.OBJResearchMasterHolder.objResPremiumTechnicalView.ResearchCalls, sCurDate));
                            break;
                        case 2:
                            lstRafreshData.AddRange(GetAllResearchCalls(ResearchMaster.OBJResearchMasterHolder.objResIntraday.ResearchCalls, sCurDate));
                            lstRafreshData.AddRange(GetAllResearchCalls(ResearchMaster.OBJResearchMasterHolder.objResIntradayComm.ResearchCalls, sCurDate));
                            lstRafreshData.AddRange(GetAllResearchCalls(ResearchMaster.OBJResearchMasterHolder.objResMomentum.ResearchCalls, sCurDate));
                            lstRafreshData.AddRange(GetAllResearchCalls(ResearchMaster.OBJResearchMasterHolder.objResMomentumComm.ResearchCalls, sCurDate));
                            lstRafreshData.AddRange(GetAllResearchCalls(ResearchMaster.OBJResearchMasterHolder.objResBTST.ResearchCalls, sCurDate));
                            lstRafreshData.AddRange(GetAllResearchCalls(ResearchMaster.OBJResearchMasterHolder.objResNiftyDerivatives.ResearchCalls, sCurDate));
                            lstRafreshData.AddRange(GetAllResearchCalls(ResearchMaster.OBJResearchMasterHolder.objResPositional.ResearchCalls, sCurDate));
                            lstRafreshData.AddRange(GetAllResearchCalls(ResearchMaster.OBJResearchMasterHolder.objResPositionalComm.ResearchCalls, sCurDate));
                            lstRafreshData.AddRange(GetAllResearchCalls(ResearchMaster.OBJResearchMasterHolder.objResSmartTrade250.ResearchCalls, sCurDate));
                            lstRafreshData.AddRange(GetAllResearchCalls(ResearchMaster.OBJResearchMasterHolder.objResSmartTrade500.ResearchCalls, sCurDate));
                            lstRafreshData.AddRange(GetAllResearchCalls(ResearchMaster.OBJResearchMasterHolder.objResSmartTradeIdeas.ResearchCalls, sCurDate));
                            lstRafreshData.AddRange(GetAllResearchCalls(ResearchMaster.OBJResearchMasterHolder.objResSmartTradeMega.ResearchCalls, sCurDate)); 
                            lstRafreshData.AddRange(GetAllResearchCalls(ResearchMaster.OBJResearchMasterHolder.objResMID.ResearchCalls, sCurDate));
                            lstRafreshData.AddRange(GetAllResearchCalls(ResearchMaster.OBJResearchMasterHolder.objResDerivativeIdea.ResearchCalls, sCurDate));
                            lstRafreshData.AddRange(GetAllResearchCalls(ResearchMaster.OBJResearchMasterHolder.objResCommDTC.ResearchCalls, sCurDate));
                            lstRafreshData.AddRange(GetAllResearchCalls(ResearchMaster.OBJResearchMasterHolder.objResAlphaDelivery.ResearchCalls, sCurDate));
                            lstRafreshData.AddRange(GetAllResearchCalls(ResearchMaster.OBJResearchMasterHolder.objResPremiumTechnicalView.ResearchCalls, sCurDate));
                            break;
                    }
                    // Setting null first makes the grid rebind, because assigning the same list
                    // instance again would not be seen as a change.
                    this.gridControl.ItemsSource = null;
                    this.gridControl.ItemsSource = lstRafreshData;
                }));
            }
            catch (Exception err2)
            {
                GeneralEvents.RaiseErrorLogEvent(Global.Utility.GetCurrentMethodName(), err2);
            }
        }
        /// <summary>
        /// Returns the calls created on curDate together with the calls closed with an exit date of
        /// curDate. Union keeps a call that meets both tests only once, using the type's equality.
        /// Example: a call created and closed today is listed once, a call created yesterday and
        /// closed today is included, and a call created yesterday and still open is not.
        /// </summary>
        static IEnumerable<SimpleResearchCall> GetClosedResearchCalls(BindingList<SimpleResearchCall> researchCalls, string curDate)
        {
            // Convert.ToDateTime throws on an unparseable CreatedDateTime. The whole LoadData is then
            // abandoned and logged, not just that row.
            List<SimpleResearchCall> lstClosedCalls = researchCalls.Where(e => (Convert.ToDateTime(e.CreatedDateTime).ToString("dd/MM/yyyy") == curDate)).ToList();
            IEnumerable<SimpleResearchCall> runningCalls = researchCalls.Where(e => ((Convert.ToDateTime(e.ExitDateString).ToString("dd/MM/yyyy") == curDate) && e.IsClosed));
            return lstClosedCalls.Union(runningCalls);
        }

        /// <summary>
        /// Returns the calls whose CreatedDateTime falls on curDate, open or closed. The sequence
        /// is lazy and is evaluated when LoadData's AddRange copies it.
        /// </summary>
        static IEnumerable<SimpleResearchCall> GetRunningResearchCalls(BindingList<SimpleResearchCall> researchCalls, string curDate)
        {
            return researchCalls.Where(e => (Convert.ToDateTime(e.CreatedDateTime).ToString("dd/MM/yyyy") == curDate));
        }

        /// <summary>
        /// Returns only closed calls whose ExitDateString falls on curDate; a call closed on an
        /// earlier day is left out.
        /// </summary>
        static IEnumerable<SimpleResearchCall> GetAllResearchCalls(BindingList<SimpleResearchCall> researchCalls, string curDate)
        {
            return researchCalls.Where(e => ((Convert.ToDateTime(e.ExitDateString).ToString("dd/MM/yyyy") == curDate) && e.IsClosed));
        }

        /// <summary>
        /// When loaded with the combo already at index 0, it only sets IsTodCallOpen and resends
        /// the current market-watch list. Otherwise, moving the combo to 0 fires
        /// cboStatus_SelectionChanged, which runs LoadData.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (cboStatus.SelectedIndex == 0)
            {
                Constants.IsTodCallOpen = true;
                OrdersLib.SendMWInfo(ResearchMaster.OBJResearchMasterHolder, Global.ApiConstants.RR, lstMarwtWatchItem);
            }
            else
                cboStatus.SelectedIndex = 0;
        }

        public void ProcessSubscripUnSubscription()
        {

        }

        #region Context Menu Event Handler
        /// <summary>
        /// Acts only when exactly one row is selected. A status equal to EXEC_STATUS_R sends that
        /// call with its ResearchUniqueID. EXEC_STATUS_N shows a message and stops. Any other status raises
        /// OnCloseCall with a default-built call and an empty ID list.
        /// </summary>
        void mnuItemCloseCall_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (gridControl.VisibleRowCount == 0)
                    return;

                AdvancedResearchCall objAdvanceResearchCall = new AdvancedResearchCall();
                List<string> lstResUnqID = new List<string>();

                int[] iSelectedIndex = gridView.GetSelectedRowHandles();
                if (iSelectedIndex.Length != 1)
                    return;

                SimpleResearchCall objSimpleResearchCall = (SimpleResearchCall)gridControl.GetRow(iSelectedIndex[0]);
                // CallStatus is trimmed and upper-cased before it is compared with the status
                // constants, so surrounding spaces in the stored status do not matter.
                if (objSimpleResearchCall.CallStatus.Trim().ToUpper() == Constants.EXEC_STATUS_R)
                {
                    objAdvanceResearchCall = new AdvancedResearchCall(objSimpleResearchCall);
                    lstResUnqID.Add(objSimpleResearchCall.ResearchUniqueID);
                }
                else if (objSimpleResearchCall.CallStatus.Trim().ToUpper() == Constants.EXEC_STATUS_N)
                {
                    CustomMessageBox.MessageBoxResult result = CustomMessageBox.Show(@"Research call is closed, You can not Perform any action.", CMessageBoxLayouts.CloseCall, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.SetButtonFocus.None);
                    return;
                }

                // Reached for EXEC_STATUS_R and for any status other than EXEC_STATUS_N; hands the
                // request to the OnCloseCall subscribers.
                GeneratedActiveResearchREQ(objAdvanceResearchCall, lstResUnqID);
            }
            catch (System.Exception err)
            {
                GeneralEvents.RaiseInfoLogEvent(Global.Utility.GetCurrentMethodName(), err);
            }
        }

        /// <summary>
        /// Acts only when exactly one row is selected. For a status that is neither EXEC_STATUS_R
        /// nor EXEC_STATUS_N, a default-built call is passed on. GeneratedActiveResearchUpReq then
        /// drops it when Instrumenttype is empty.
        /// </summary>
        void mnuItemUpdateCall_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (gridControl.VisibleRowCount == 0)
                    return;
                int[] selectedIndex = gridView.GetSelectedRowHandles();
                AdvancedResearchCall researchCall = new AdvancedResearchCall();

                if (selectedIndex.Length == 1)
                {
                    SimpleResearchCall objSimpleResearchCall = (SimpleResearchCall)gridControl.GetRow(selectedIndex[0]);
                    if (objSimpleResearchCall.CallStatus.Trim().ToUpper() == Constants.EXEC_STATUS_R)
                        researchCall = new AdvancedResearchCall(objSimpleResearchCall);
                    else if (objSimpleResearchCall.CallStatus.Trim().ToUpper() == Constants.EXEC_STATUS_N)
                    {
                        CustomMessageBox.MessageBoxResult result = CustomMessageBox.Show(@"Research call is closed, You can not Perform any action.", CMessageBoxLayouts.CloseCall, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.SetButtonFocus.None);
                        return;
                    }

                    // Reached for EXEC_STATUS_R and for statuses other than EXEC_STATUS_N. Nothing
                    // happens when zero rows or several rows are selected.
                    GeneratedActiveResearchUpReq(researchCall);
                }
            }
            catch (System.Exception err)
            {
                GeneralEvents.RaiseInfoLogEvent(Global.Utility.GetCurrentMethodName(), err);
            }
        }

        /// <summary>
        /// Places an order for the single selected row; the inquiry user is skipped, and the
        /// context menu also hides this item for that user. The order type comes from mapping the
        /// call's OrderTradeType through GetOrderTypeForRecomNew, with the Normal order type and
        /// false as the last argument.
        /// </summary>
        void mnuItemActOnCall_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (gridControl.VisibleRowCount == 0)
                    return;

                if (UserInfo.UserId != Constants.User.InquiryUser)
                {
                    int[] iSelectedIndex = gridView.GetSelectedRowHandles();
                    if (iSelectedIndex.Length == 1)
                    {
                        SimpleResearchCall objResearchCall = (SimpleResearchCall)gridControl.GetRow(iSelectedIndex[0]);
                        ResearchOrder.ResearchOrderRef.PlaceCallOrder(objResearchCall, ResearchUtility.RecommendationTypes.GetOrderTypeForRecomNew(objResearchCall.OrderTradeType), Constants.IgOrderType.Normal, false);
                    }
                }
            }
            catch (System.Exception err)
            {
                GeneralEvents.RaiseInfoLogEvent(Global.Utility.GetCurrentMethodName(), err);
            }
        }

        /// <summary>
        /// Returns early on an empty grid, then sends only the selected rows through
        /// AddRandomScrip.
        /// </summary>
        void mnuAddScrip_Click(object sender, RoutedEventArgs e)
        {
            if (gridControl.VisibleRowCount == 0)
                return;

            AddRandomScrip(false);
        }

        /// <summary>
        /// Returns early on an empty grid, then sends every visible data row through
        /// AddRandomScrip.
        /// </summary>
        void mnuAddAllScrip_Click(object sender, RoutedEventArgs e)
        {
            if (gridControl.VisibleRowCount == 0)
                return;

            AddRandomScrip(true);
        }

        /// <summary>
        /// Saves the grid layout in the ResearchKits subfolder of the layout folder, creating that
        /// subfolder if needed. The file is named from the login ID plus "_TodaysCalls", with no
        /// extension. mnuRemoveLayout_Click deletes the same path, and RestoreLayout can load it
        /// when given that name.
        /// </summary>
        void mnuSaveLayout_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string strLayoutPath = System.IO.Path.Combine(FoldersPath.LayoutFolder, @"ResearchKits");

                DirectoryInfo dInfo = new DirectoryInfo(strLayoutPath);
                if (dInfo.Exists == false)
                    dInfo.Create();

                string strFileName = null;

                strFileName = Constants.LoginID.ToString() + @"_" + @"TodaysCalls";

                gridControl.SaveLayoutToXml(System.IO.Path.Combine(strLayoutPath, strFileName));
            }
            catch (System.Exception err)
            {
                GeneralEvents.RaiseErrorLogEvent(Global.Utility.GetCurrentMethodName(), err);
            }
        }

        /// <summary>
        /// Restores a layout from the ResearchKits subfolder by file name. Returns true only when
        /// the file exists and the restore did not throw. A missing file or an error returns false,
        /// and the error is also logged.
        /// </summary>
        public bool RestoreLayout(string ResearchLayout)
        {
            bool blnStatus = false;
            try
            {
                StringBuilder strSavedLayoutPath = new StringBuilder(FoldersPath.LayoutFolder).Append(@"\ResearchKits\");
                // Append returns the same builder, so sblayoutName and strSavedLayoutPath are one
                // object holding the folder plus the name.
                StringBuilder sblayoutName = strSavedLayoutPath.Append(ResearchLayout);
                if (GlobalMethods.IsFileExist(sblayoutName.ToString()))
                {
                    gridControl.RestoreLayoutFromXml(sblayoutName.ToString());
                    blnStatus = true;
                }
            }
            catch (System.Exception err)
            {
                GeneralEvents.RaiseErrorLogEvent("RestoreSavedScripLayout", err);
            }

            return blnStatus;

        }

        /// <summary>
        /// Lets the user pick an .xls file in the reports folder, creating that folder when
        /// missing, and exports the grid view to it with grid lines shown. After the export it
        /// shows a success box, sets AutoWidth on the view and records the export in the UAT log.
        /// Cancelling the dialog does nothing. An error is logged with the fixed default file name,
        /// not the chosen path.
        /// </summary>
        void mnuItemSaveReport_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DirectoryInfo dInfo = new DirectoryInfo(FoldersPath.Reference.ReportsFolderPath);
                if (dInfo.Exists == false)
                    dInfo.Create();

                System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
                saveFileDialog.DefaultExt = "xls";
                saveFileDialog.InitialDirectory = FoldersPath.Reference.ReportsFolderPath;
                saveFileDialog.Filter = @"Excel Worksheets (*.xls)|*.xls";
                // Only the suggested name; the export writes to whatever path the dialog returns.
                saveFileDialog.FileName = @"_ResearchPerformance";

                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    GeneralEvents.RaiseInfoLogEvent(Global.Utility.GetCurrentMethodName(), @"Start Of export");
                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        XlsExportOptions xlsOptions = new XlsExportOptions();
                        xlsOptions.ShowGridLines = true;
                        gridView.ExportToXls(saveFileDialog.FileName, xlsOptions);
                        CustomMessageBox.MessageBoxResult result = CustomMessageBox.Show("File Saved Successfully!", CMessageBoxLayouts.CloseCall, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.SetButtonFocus.None);
                        gridView.AutoWidth = true;
                    }
                    GeneralEvents.RaiseInfoLogEvent(Global.Utility.GetCurrentMethodName(), @"End Of export");
                    // Records the export in the UAT log with the report type set to Research.
                    UATResearch_Data obj = new UATResearch_Data(0);
                    obj.IsExport = true;
                    obj.ReportType = TTModules.Research;
                    UATLogger.Log(obj);
                }
            }
            catch (System.Exception err)
            {
                GeneralEvents.RaiseErrorLogEvent(Global.Utility.GetCurrentMethodName(), @"File Name: _ResearchPerformance; Exception: " + ExceptionUtility.FormatExceptionMessage(err) + "; Trace: " + ExceptionUtility.FormatExceptionStackTrace(err));
            }
        }

        /// <summary>
        /// Deletes the per-login layout file written by mnuSaveLayout_Click when both the folder
        /// and the file exist; otherwise nothing happens.
        /// </summary>
        void mnuRemoveLayout_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string strLayoutPath = System.IO.Path.Combine(FoldersPath.LayoutFolder, @"ResearchKits");
                if (new DirectoryInfo(strLayoutPath).Exists)
                {
                    string strFileName = null;
                    strFileName = Constants.LoginID.ToString() + @"_" + @"TodaysCalls";
                    // The file path is rebuilt from the same folder parts whose existence was
                    // checked above.
                    if (GlobalMethods.IsFileExist(System.IO.Path.Combine(FoldersPath.LayoutFolder, @"ResearchKits", strFileName)))
                        System.IO.File.Delete(System.IO.Path.Combine(FoldersPath.LayoutFolder, @"ResearchKits", strFileName));
                }
            }
            catch (System.Exception err)
            {
                GeneralEvents.RaiseErrorLogEvent(Global.Utility.GetCurrentMethodName(), err);
            }
        }
        #endregion

        /// <summary>
        /// A double-click on a data row selects and focuses that row, then raises a chart request
        /// and runs the MTBills search for it. The two steps have separate try blocks, so a failing
        /// chart request does not stop the search.
        /// </summary>
        void gridControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                TableViewHitInfo info = gridView.CalcHitInfo(e.OriginalSource as DependencyObject);
                // Negative handles mean the click hit no data row, so nothing happens.
                if (info.RowHandle >= 0)
                {
                    gridView.SelectRow(info.RowHandle);
                    gridView.FocusedRowHandle = info.RowHandle;
                    #region double click behaviour
                    try
                    {                        
                        SimpleResearchCall researchCallClose = (SimpleResearchCall)gridControl.GetRow(info.RowHandle);
                        // Only exchange, scrip code and scrip name are copied for the chart
                        // request, and the exchange is turned into an exchange code before
                        // sending.
                        var resinfo = new ResearchCallBaseData()
                        {
                            Exchange = researchCallClose.Exchange,
                            ScripCode = researchCallClose.ScripCode,
                            ScripName = researchCallClose.ScripName
                        };

                        if (resinfo != null)
                        {
                            string sExCode = Global.Utility.GetExchangeCode(resinfo.Exchange).ToString();
                            this.SendChartRequest(sExCode, resinfo.ScripCode);
                        }
                    }
                    catch (System.Exception err1)
                    {
                        GeneralEvents.RaiseErrorLogEvent(Global.Utility.GetCurrentMethodName(), @"ResearchKitDataLib check err/" + ExceptionUtility.FormatExceptionMessage(err1) + "/" + ExceptionUtility.FormatExceptionStackTrace(err1));
                    }
                    #endregion
                    #region Hyperlink to MTBills 
                    try
                    {
                        SimpleResearchCall item = (SimpleResearchCall)gridControl.GetRow(info.RowHandle);
                        Global.Utility.MTBillsSearch(ResearchMaster.OBJResearchMasterHolder, item);
                    }
                    catch (System.Exception err)
                    {
                        GeneralEvents.RaiseErrorLogEvent(Global.Utility.GetCurrentMethodName(), @"LaunchHyperlink Exception/" + ExceptionUtility.FormatExceptionMessage(err) + "/" + ExceptionUtility.FormatExceptionStackTrace(err));
                    }
                    #endregion            
                }
            }
            catch (System.Exception err)
            {
                GeneralEvents.RaiseErrorLogEvent(Global.Utility.GetCurrentMethodName(), err);
            }
        }

        /// <summary>
        /// Raises OnGraphView only when the exchange is non-empty and the token is non-null and
        /// non-empty. Any exception, including one thrown by a handler, is logged.
        /// </summary>
        private void SendChartRequest(string exchange, string token)
        {
            try
            {
                if (exchange.Length > 0)
                {
                    if (token != null)
                    {
                        if (token.Length > 0)
                        {
                            OrderEventArgs eeeee;
                            eeeee = new OrderEventArgs(exchange, token, Global.Constants.TITLE_LINECHART);

                            if (this.OnGraphView != null)
                            {
                                this.OnGraphView(this, eeeee);
                            }
                        }
                    }
                }

            }
            catch (System.Exception err)
            {
                GeneralEvents.RaiseErrorLogEvent(Global.Utility.GetCurrentMethodName(), err);
            }
        }

        /// <summary>
        /// Opens the research menu only when the grid has data rows; otherwise it marks the event
        /// handled so no menu appears. With exactly one selected row, the act-on-call item is
        /// relabelled for a buy or sell call and hidden for any other trade type. The transfer and
        /// cost items show only for NFO calls whose status is not EXEC_STATUS_N.
        /// </summary>
        void gridControl_ContextMenuOpening(object sender, System.Windows.Controls.ContextMenuEventArgs e)
        {
            try
            {
                if (gridView.DataRowCount > 0)
                {
                    e.Handled = false;
                    Visibility isActOnCallVisible = Visibility.Visible;
                    Visibility isTransferVisible = Visibility.Collapsed;
                    Visibility isCostConVisible = Visibility.Collapsed;
                    // Once collapsed here, act-on-call is never made visible again below, so the
                    // inquiry user never sees it.
                    if (UserInfo.UserId == Constants.User.InquiryUser)
                        isActOnCallVisible = Visibility.Collapsed;

                    int[] iSelectedIndex = gridView.GetSelectedRowHandles();
                    // With several rows selected none of the row checks run. Act-on-call keeps its
                    // default visibility and the header and icon from the last single-row opening,
                    // and transfer and cost stay collapsed.
                    if (iSelectedIndex.Length == 1)
                    {
                        SimpleResearchCall simpleResearch = (SimpleResearchCall)gridControl.GetRow(iSelectedIndex[0]);

                        // The trade type and the buy/sell constants are both trimmed and
                        // upper-cased, so the match ignores case and surrounding spaces.
                        if (simpleResearch.OrderTradeType.Trim().ToUpper().Equals(Constants.StrBuy.Trim().ToUpper()))
                        {
                            resMenus.mnuItemActOnCall.Header = "Buy below";
                            resMenus.imgActOnCall.Source = new BitmapImage(new Uri(@"/ResearchKits;component/Images/Menu_BuyBelow.png", UriKind.Relative));
                        }
                        else if (simpleResearch.OrderTradeType.Trim().ToUpper().Equals(Constants.StrSell.Trim().ToUpper()))
                        {
                            resMenus.mnuItemActOnCall.Header = "Sell above";
                            resMenus.imgActOnCall.Source = new BitmapImage(new Uri(@"/ResearchKits;component/Images/Menu_SellAbove.png", UriKind.Relative));
                        }
                        else
                            isActOnCallVisible = Visibility.Collapsed;

                        // NFO calls show the transfer and cost items; the status check below can
                        // hide them again.
                        if (simpleResearch.Exchange.ToUpper().Equals(Constants.Exchanges.NFO.ToUpper()))
                        {
                            isTransferVisible = Visibility.Visible;
                            isCostConVisible = Visibility.Visible;
                        }

                        if (simpleResearch.CallStatus.Trim().ToUpper() == Constants.EXEC_STATUS_N)
                        {
                            isTransferVisible = Visibility.Collapsed;
                            isCostConVisible = Visibility.Collapsed;
                        }

                    }

                    // The fourth argument is visible when any of the three row-specific items is
                    // visible. Example: an inquiry user on a non-NFO call has all three collapsed,
                    // so it is collapsed too. The same user on an NFO call whose status is not
                    // EXEC_STATUS_N has it visible.
                    Visibility isVisible;
                    if ((isActOnCallVisible == Visibility.Visible)
                            || (isTransferVisible == Visibility.Visible)
                            || (isCostConVisible == Visibility.Visible))
                    {
                        isVisible = Visibility.Visible;
                    }
                    else
                        isVisible = Visibility.Collapsed;


                    this.resMenus.ChangeContextMenu(isActOnCallVisible
                        , isTransferVisible
                        , isCostConVisible
                        , isVisible
                        , Visibility.Visible
                        , Visibility.Visible
                        , Visibility.Visible
                        , Visibility.Visible
                        , Visibility.Visible
                        , Visibility.Collapsed
                        , Visibility.Collapsed
                        , Visibility.Visible
                        );
                    // The menu is opened explicitly after its items have been reshaped.
                    this.resMenus.cmResearch.IsOpen = true;
                }
                else
                {
                    e.Handled = true;
                }

            }
            catch (System.Exception err)
            {
                GeneralEvents.RaiseErrorLogEvent(Global.Utility.GetCurrentMethodName(), err);
            }
        }
  
        /// <summary>
        /// Forwards a close request to the OnCloseCall subscribers. A handler exception is logged
        /// here instead of reaching the menu handler.
        /// </summary>
        private void GeneratedActiveResearchREQ(AdvancedResearchCall gResearchCallClose, List<string> lstResUnqID)
        {
            try
            {
                if (this.OnCloseCall != null)
                {
                    this.OnCloseCall(gResearchCallClose, lstResUnqID);
                }
            }
            catch (System.Exception err)
            {
                GeneralEvents.RaiseErrorLogEvent(Global.Utility.GetCurrentMethodName(), err);
            }
        }

        /// <summary>
        /// The update event is raised only for a non-null call whose Instrumenttype is non-empty.
        /// </summary>
        private void GeneratedActiveResearchUpReq(AdvancedResearchCall _gResearchCallClose)
        {
            try
            {
                if (_gResearchCallClose == null)
                {
                    return;
                }
                if (_gResearchCallClose.Instrumenttype == null)
                {
                    return;
                }
                if (_gResearchCallClose.Instrumenttype.Length < 1)
                {
                    return;
                }

                if (this.OnUpdateCall != null)
                {
                    this.OnUpdateCall(_gResearchCallClose);
                }
            }
            catch (System.Exception err)
            {
                GeneralEvents.RaiseErrorLogEvent(Global.Utility.GetCurrentMethodName(), err);
            }
        }

        /// <summary>
        /// Every left click on a data row raises a market-depth request for that row's exchange
        /// code and ScripCode. Clicks outside data rows, or from a sender that is not a
        /// GridControl, are ignored.
        /// </summary>
        void gridControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                GridControl control = sender as GridControl;
                if (control == null)
                    return;


                TableViewHitInfo info = gridView.CalcHitInfo(e.OriginalSource as DependencyObject);
                if (info.RowHandle >= 0)
                {
                    SimpleResearchCall item = control.GetRow(info.RowHandle) as SimpleResearchCall;
                    if (item != null)
                    {
                        string strExchange = Global.Utility.GetExchangeCode(item.Exchange).ToString();
                        this.SendMarketDepthRequest(strExchange, item.ScripCode);
                    }
                }
            }
            catch (System.Exception err)
            {
                GeneralEvents.RaiseErrorLogEvent(Global.Utility.GetCurrentMethodName(), err);
            }
        }

        /// <summary>
        /// Uses the same checks as SendChartRequest: the event is raised only for a non-empty
        /// exchange and a non-null, non-empty token.
        /// </summary>
        private void SendMarketDepthRequest(string gexchange, string gtoken)
        {
            try
            {
                if (gexchange.Length > 0)
                {
                    if (gtoken != null)
                    {
                        if (gtoken.Length > 0)
                        {
                            OrderEventArgs eeeeee;
                            eeeeee = new OrderEventArgs(gexchange, gtoken, Global.Constants.TITLE_LINECHART);

                            if (this.OnMarketDepth != null)
                            {
                                this.OnMarketDepth(this, eeeeee);
                            }
                        }
                    }
                }
            }
            catch (System.Exception err)
            {
                GeneralEvents.RaiseErrorLogEvent(Global.Utility.GetCurrentMethodName(), err);
            }
        }
        #endregion

        #region UnLock Event Handling

        #endregion

        #region Save/LoadLayout
        /// <summary>
        /// Saves the grid layout to a file named TodayCallGrid under the given root. This path is
        /// separate from the per-login file used by the menu's save and remove items.
        /// </summary>
        public void SaveTodayCallLayout(string layoutRoot)
        {
            try
            {
                string strTodayCallRoot = System.IO.Path.Combine(layoutRoot, @"TodayCallGrid");
                gridControl.SaveLayoutToXml(strTodayCallRoot);
            }
            catch (System.Exception err)
            {
                GeneralEvents.RaiseErrorLogEvent(this.GetType().Name + ".SaveTodayCallLayout", err);
            }
        }

        /// <summary>
        /// Restores from the same TodayCallGrid path that SaveTodayCallLayout writes. A missing
        /// file is skipped without logging, and a failed restore is logged.
        /// </summary>
        public void LoadTodayCallLayout(string layoutRoot)
        {
            try
            {
                string strTodayCallRoot = System.IO.Path.Combine(layoutRoot, @"TodayCallGrid");
                if (GlobalMethods.IsFileExist(strTodayCallRoot) == true)
                {
                    gridControl.RestoreLayoutFromXml(strTodayCallRoot);
                }
            }
            catch (System.Exception err)
            {
                GeneralEvents.RaiseErrorLogEvent(this.GetType().Name + ".LoadTodayCallLayout", err);
            }
        }
        #endregion

        /// <summary>
        /// Sorting and grouping are turned off on every column each time the grid menu opens, as
        /// the research watches' grid menus do.
        /// </summary>
        private void gridView_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            try
            {
                foreach (var column in gridControl.Columns)
                {
                    column.AllowSorting = DevExpress.Utils.DefaultBoolean.False;
                    column.AllowGrouping = DevExpress.Utils.DefaultBoolean.False;
                }
            }
            catch (System.Exception err)
            {
                GeneralEvents.RaiseErrorLogEvent(Global.Utility.GetCurrentMethodName(), err);
            }
        }
    }
}
#pragma warning restore 1591
