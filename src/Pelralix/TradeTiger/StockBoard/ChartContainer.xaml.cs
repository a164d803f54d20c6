/*
 * Hosts one price chart surface, cq, and keeps it fed with data for the company, index or
 * technical view that this control serves. The mode comes from the control's Tag the first time
 * SetChart runs, and SetChart ignores requests for any other mode. SetChart builds the shared
 * GraphKey gk from the current selection and term, drops the previous request, and asks the
 * ChartDataManager singleton for a ChartBuffer. Buffer events then push points into cq through
 * RefreshWorker after a full fill, or through SetMissingGraph on updates. Drawing calls that may
 * arrive on worker threads are marshalled to the UI dispatcher. Mouse handlers drive zoom, the
 * hover time label and opening a separate chart on double-click.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Data;
using TradeRequestTranCode = Pelralix.TradeTiger.Global.Constants.TradeRequestTranCode;
using GraphDataType = Pelralix.TradeTiger.Global.Constants.GraphDataType;
using Status = Pelralix.TradeTiger.Global.Constants.Status;
using System.Windows.Threading;
using System.Windows.Media.Animation;

namespace Pelralix.TradeTiger.StockBoard
{
    public partial class ChartContainer : UserControl
    {
        /// <summary>
        /// Raised with this control's key before the manager redraws a chart, so other listeners
        /// can refresh the same graph first.
        /// </summary>
        public delegate void OnRefreshGraphHandler(GraphKey graphKey);
        public static event OnRefreshGraphHandler OnRefreshGraph;

        /// <summary>
        /// Buffer most recently returned by RequestChartData or accepted in ChartBuffer_OnDataFill;
        /// it may be null until data has been requested.
        /// </summary>
        ChartBuffer chartBuffer;
        /// <summary>
        /// Key describing the current request (scrip, graph name, data type, time frame and dates).
        /// SetChart rewrites it, the buffer handlers read it, and ClearData and
        /// isWindowObjectMatching compare other keys against it.
        /// </summary>
        internal GraphKey gk = new GraphKey();
        /// <summary>
        /// Stays at zero until CreateTranCode maps the Tag; SetChart uses zero as the signal to
        /// derive it.
        /// </summary>
        TradeRequestTranCode currentTranCode;
        int selectedTechViewTerm;
        /// <summary>
        /// Set once a matching buffer has been filled; until then RefreshGraph ignores progress
        /// notifications.
        /// </summary>
        bool ischartCompleted;
        /// <summary>
        /// Lets SetChart force the short index term only on the first load while the exchange is
        /// not open.
        /// </summary>
        bool isFirstLoad = true;

        public ChartContainer()
        {
            this.InitializeComponent();

            SubscribeMethods();

            StockViewCoreData.OnRefreshCompanyData += new OnRefreshCompanyDataHandler(RefreshChartData);
            // Reloads the technical chart using the combo's current text as the term name, which
            // RefreshLiveData turns into a view id.
            StockViewCoreData.OnRefreshChart += new OnRefreshChartHandeler(() => RefreshLiveData(Convert.ToString(cbTermType.SelectedItem)));
            UCTechnicalView.OnTechTermChanged += new UCTechnicalView.OnTechTermChangedHandler(RefreshLiveData);
            this.MouseWheel += new MouseWheelEventHandler(ChartCanvas_MouseWheel);
            this.MouseMove += new MouseEventHandler(ChartCanvas_MouseMove);
            this.MouseDoubleClick += new MouseButtonEventHandler(ChartContainer_MouseDoubleClick);
            // Gives the chart surface a reference back to this container before any data arrives.
            cq.ParentObj = this;
            cbTermType.ItemsSource = StockViewCoreData.Reference.GetViews().Select(e => e.ViewName);
            // Index 2 is the third view name, which SetChart's default branch maps to
            // ResetIndexKey, the full normal chart.
            cbTermType.SelectedIndex = 2;
            SelectedTechViewTerm = 1;
        }

        public ChartBuffer ChartBuffer
        {
            get { return chartBuffer; }
            set { chartBuffer = value; }
        }
        internal TradeRequestTranCode CurrentTranCode
        {
            get { return currentTranCode; }
            set { currentTranCode = value; }
        }
        public int SelectedTechViewTerm
        {
            get { return selectedTechViewTerm; }
            set { selectedTechViewTerm = value; }
        }

        public delegate void OnAddCurrentTickDataHandler(GraphKey gk);
        public event OnAddCurrentTickDataHandler OnAddCurrentTickData;

        /// <summary>
        /// These subscriptions run while chartBuffer is still null, so they attach to the
        /// ChartBuffer class's events rather than to one buffer. That is why ChartBuffer_OnDataFill
        /// compares the sender's key with gk before it accepts the sender.
        /// </summary>
        private void SubscribeMethods()
        {
            ChartBuffer.OnDataFill += new ChartBuffer.OnDataFillHandler(ChartBuffer_OnDataFill);
            ChartBuffer.OnDataAdd += new ChartBuffer.OnDataAddHandler(ChartBuffer_OnDataAdd);
            ChartBuffer.OnDataUpdate += new ChartBuffer.OnDataUpdateHandler(ChartBuffer_OnDataUpdate);
            ChartBuffer.OnDataProgress += new ChartBuffer.OnDataProgressHandler(RefreshGraph);
            StockViewCoreData.OnChartChanged += new OnChartChangeHandler(ChartContainer_OnChartChange);
        }

        /// <summary>
        /// Rebuilds the surface after a company data refresh, but only while a fundamental or
        /// technical tab or the index feed is showing. Both branches do the same work; the first
        /// one runs it synchronously on the UI thread when the call comes from another thread.
        /// </summary>
        private void RefreshChartData()
        {
            try
            {

                if (!(StockViewCoreData.Reference.CurrentCompanyTab == eCompanyTab.FundamentalView
                  || StockViewCoreData.Reference.CurrentCompanyTab == eCompanyTab.TechnicalView
                  || StockViewCoreData.Reference.CurrentFeed == eStockViewFeed.IndexView))
                {
                    return;
                }

                SetTechViewTermInfo();

                // WPF elements may only be touched on their dispatcher thread, and Invoke blocks
                // until the delegate has run.
                if (Dispatcher.Thread != System.Threading.Thread.CurrentThread)
                {
                    Dispatcher.Invoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(delegate()
                    {
                        if (CurrentTranCode == TradeRequestTranCode.IndexChart)
                        {
                            cq.BuildGraph(CommonTradingUtils.GetBuiltGraphKey(StockViewCoreData.Reference, StockViewCoreData.Reference.CurrentSelection, Convert.ToString(cbTermType.SelectedItem)));
                        }
                        cq.Initialize();
                    }));
                }
                else
                {
                    if (CurrentTranCode == TradeRequestTranCode.IndexChart)
                    {
                        cq.BuildGraph(CommonTradingUtils.GetBuiltGraphKey(StockViewCoreData.Reference, StockViewCoreData.Reference.CurrentSelection, Convert.ToString(cbTermType.SelectedItem)));
                    }
                    cq.Initialize();
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteErrorLog(GeneralEvents.Reference, this, "RefreshChartData : " + ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// A double-click opens a separate chart window for the scrip this control shows. Holding
        /// Ctrl changes how the request is raised, and the fourth argument tells the receiver
        /// whether this was an index or a company chart.
        /// </summary>
        private void ChartContainer_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // A double-click that still reports the left button as pressed is ignored.
                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    return;
                }

                bool isCtrlPress = false;

                // Reads the WinForms modifier state, so only Ctrl with no other modifier counts.
                if (System.Windows.Forms.Control.ModifierKeys == System.Windows.Forms.Keys.Control)
                {
                    isCtrlPress = true;
                }

                if (CurrentTranCode == TradeRequestTranCode.IndexChart)
                {
                    // A selection of zero means no scrip is chosen, so no chart request is raised.
                    if (StockViewCoreData.Reference.CurrentSelection != 0)
                    {
                        GeneralEvents.Reference.RaiseOnChart(StockViewCoreData.Reference.GetScripNameFromScripCode(StockViewCoreData.Reference.CurrentSelection), StockViewCoreData.Reference.CurrentSelection, isCtrlPress, StockViewCoreData.Reference.GetScripNameFromScripCode(StockViewCoreData.Reference.CurrentSelection));
                    }
                }
                else
                {
                    if (StockViewCoreData.Reference.SelectedScripCode != 0)
                    {
                        GeneralEvents.Reference.RaiseOnChart(StockViewCoreData.Reference.GetScripNameFromScripCode(StockViewCoreData.Reference.SelectedScripCode), StockViewCoreData.Reference.SelectedScripCode, isCtrlPress, "CompanyChartUpdate");
                    }
                }

            }
            catch (Exception ex)
            {
                Logger.Logger.WriteErrorLog(GeneralEvents.Reference, this, "ChartContainer_MouseDoubleClick : " + ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Ignores the transaction code and term it receives and always redraws using this
        /// control's own key gk.
        /// </summary>
        private void ChartContainer_OnChartChange(TradeRequestTranCode transCode, string termType)
        {
            try
            {
                if (OnRefreshGraph != null)
                {
                    Logger.Logger.WriteInfoLog(GeneralEvents.Reference, this, "OnRefreshGraph : " + gk.ToString());
                    OnRefreshGraph(gk);
                }
                Logger.Logger.WriteInfoLog(GeneralEvents.Reference, this, "RefreshChartGraph : " + gk.ToString());
                ChartDataManager.GetInstance().RefreshChartGraph(gk);
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteErrorLog(GeneralEvents.Reference, this, "ChartContainer_OnChartChange : " + ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Maps the Tag text set on the control to a chart mode. Any other text, or a null Tag,
        /// leaves CurrentTranCode at zero, so every later SetChart call returns early.
        /// </summary>
        private void CreateTranCode()
        {
            try
            {
                if (this.Tag != null)
                {
                    string chartType = this.Tag.ToString();
                    switch (chartType)
                    {
                        case "Index Chart":
                            CurrentTranCode = TradeRequestTranCode.IndexChart;
                            break;
                        case "Equity Chart":
                            CurrentTranCode = TradeRequestTranCode.CompanyChart;
                            break;
                        case "Technical Chart":
                            CurrentTranCode = TradeRequestTranCode.TechnicalView;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteErrorLog(GeneralEvents.Reference, this, "CreateTranCode : " + ex.ToString());
            }
        }

        private void ChartBuffer_OnDataAdd(ChartBuffer sender)
        {
        }

        /// <summary>
        /// Handles progress notifications from any buffer. It redraws only after a fill has been
        /// accepted, so partial data never reaches the surface before the first complete load.
        /// </summary>
        private void RefreshGraph(ChartBuffer sender, string status)
        {
            try
            {
                if (ischartCompleted)
                {
                    SetMissingGraph(gk.GraphDataType);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteErrorLog(GeneralEvents.Reference, this, "RefreshGraph : " + ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Accepts a filled buffer only when its key string equals gk's and its graph name is
        /// "CHRT". It then adopts the buffer, marks the chart complete and does a full redraw.
        /// </summary>
        public void ChartBuffer_OnDataFill(ChartBuffer sender, bool ismissingTick)
        {

            try
            {
                if (sender.GraphKey.ToString() == gk.ToString())
                {
                    if (sender.GraphName == "CHRT")
                    {
                        ChartBuffer = sender;
                        ischartCompleted = true;
                        RefreshWorker(gk.GraphDataType);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteErrorLog(GeneralEvents.Reference, this, "ChartBuffer_OnDataFill : " + ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Called for every buffer update without a key check; SetMissingGraph returns at once if
        /// no buffer has been adopted yet.
        /// </summary>
        private void ChartBuffer_OnDataUpdate(ChartBuffer sender)
        {
            try
            {
                SetMissingGraph(gk.GraphDataType);

            }
            catch (Exception ex)
            {
                Logger.Logger.WriteErrorLog(GeneralEvents.Reference, this, "ChartBuffer_OnDataUpdate : " + ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Central (re)load. The order matters: the mode is settled first, then the old key's built
        /// graphs and request are dropped while gk still holds the previous values, and only after
        /// that is gk rebuilt and new data requested.
        /// </summary>
        private void SetChart(TradeRequestTranCode trancode, string request)
        {
            string szScripCode = string.Empty;
            string szScripName = string.Empty;
            try
            {
                // The mode is derived lazily because the Tag is set after construction.
                if (CurrentTranCode == 0)
                {
                    CreateTranCode();
                }
                // All containers receive the same requests; each one serves only its own mode.
                if (CurrentTranCode != trancode)
                {
                    return;
                }
                if (CurrentTranCode == TradeRequestTranCode.IndexChart)
                {
                    cq.BuildGraph(CommonTradingUtils.GetBuiltGraphKey(StockViewCoreData.Reference, StockViewCoreData.Reference.CurrentSelection, Convert.ToString(cbTermType.SelectedItem)));
                }

                SetTechViewTermInfo();
                // ClearData matches on gk, so it must run before gk is overwritten below.
                ClearData();

                // Skips the removal when the key still holds scrip "0", meaning nothing has been
                // requested yet.
                if (gk.ScripCode != "0")
                {
                    Logger.Logger.WriteInfoLog(GeneralEvents.Reference, this, "RemoveChartRequest : " + gk.ToString());
                    ChartDataManager.GetInstance().RemoveChartRequest(this, gk, false, null);
                }
                SharedMethods.hideSplashScreen(null);

                // Company and technical views use a tick chart of the selected scrip with no date
                // range. The fixed name "CompanyChartUpdate" is the same marker the double-click
                // handler sends for company charts.
                if (trancode == TradeRequestTranCode.TechnicalView || trancode == TradeRequestTranCode.CompanyChart)
                {
                    szScripCode = StockViewCoreData.Reference.SelectedScripCode.ToString();
                    szScripName = "CompanyChartUpdate";
                    gk.TimeFrame = 0;
                    gk.EndDate = 0;
                    gk.StartDate = 0;
                    gk.GraphName = "BAR";
                    gk.GraphDataType = GraphDataType.TickChart;
                }
                else if (trancode == TradeRequestTranCode.IndexChart)
                {
                    szScripCode = StockViewCoreData.Reference.CurrentSelection.ToString();
                    szScripName = StockViewCoreData.Reference.GetScripNameFromScripCode(StockViewCoreData.Reference.CurrentSelection);
                    if (string.IsNullOrEmpty(szScripName))
                    {
                        return;
                    }

                    // View ids 1 and 2 select an intraday index key with time frames 15 and 45,
                    // and id 3 selects the normal chart. Any other id, including the empty name
                    // passed for technical views, falls back to the combo's current index.
                    switch (StockViewCoreData.Reference.GetViewIdFromViewName(request))
                    {
                        case 1:
                            SetIndexTermKey(szScripName, 15);
                            break;
                        case 2:
                            SetIndexTermKey(szScripName, 45);
                            break;
                        case 3:
                            ResetIndexKey();
                            break;
                        default:
                            // Setting SelectedIndex to a new value raises SelectionChanged
                            // synchronously, so cbTermType_SelectionChanged runs before the
                            // default branch continues.
                            if (CommonTradingUtils.GetExchangeDetails(szScripName).MarketStatus != Status.Open && isFirstLoad)
                            {
                                isFirstLoad = false;
                                cbTermType.SelectedIndex = 0;
                            }
                            // Re-assigning the same index does not raise SelectionChanged again.
                            // Index 1 maps to time frame 45, index 0 to 15, and anything else to
                            // the normal chart, mirroring view ids 2, 1 and 3.
                            if (cbTermType.SelectedIndex == 1)
                            {
                                SetIndexTermKey(szScripName, 45);
                                cbTermType.SelectedIndex = 1;
                            }
                            else if (cbTermType.SelectedIndex == 0)
                            {
                                SetIndexTermKey(szScripName, 15);
                                cbTermType.SelectedIndex = 0;
                            }
                            else
                            {
                                ResetIndexKey();
                                cbTermType.SelectedIndex = 2;
                            }
                            break;
                    }
                }
                gk.ScripCode = szScripCode;
                gk.ScripName = szScripName;
                gk.GraphTermType = 1;
                if (gk.ScripCode != null || gk.ScripCode != "0")
                {
                    Logger.Logger.WriteInfoLog(GeneralEvents.Reference, this, "RequestChartData : " + gk.ToString());
                    // RequestChartData may return a buffer straight away. If that buffer is
                    // already named "CHRT", it is drawn now instead of waiting for a fill event.
                    ChartBuffer = ChartDataManager.GetInstance().RequestChartData(this, gk);
                    // Runs before the buffer check, so the current-tick event depends only on gk
                    // and not on whether data came back.
                    RefreshChartValue();
                    if (ChartBuffer != null)
                    {
                        if (ChartBuffer.GraphName == "CHRT")
                        {
                            RefreshWorker(gk.GraphDataType);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteErrorLog(GeneralEvents.Reference, this, "SetChart : " + ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Intraday index key: the end date comes from a helper for this scrip and time frame, and
        /// the start date is the day before the exchange clock. For example, an exchange time of
        /// 05-03 at 10:00 gives a start date built from "04-03-yyyy" in dd-MM-yyyy form.
        /// </summary>
        private void SetIndexTermKey(string scripName, int timeFrame)
        {
            gk.GraphName = "IDX02";
            gk.TimeFrame = timeFrame;
            gk.EndDate = CommonTradingUtils.GetIndexEndDate(scripName, timeFrame, false);
            DateTime previousDay = Constants.ExchangeTime.AddDays(-1);
            gk.StartDate = CommonTradingUtils.ConvertDateToLong(previousDay.ToString("dd-MM-yyyy"));
            gk.GraphDataType = GraphDataType.IndexChart;
        }

        /// <summary>
        /// Normal index chart with no time frame or date window; zero dates leave the range to the
        /// data manager.
        /// </summary>
        private void ResetIndexKey()
        {
            gk.GraphName = "IDX02";
            gk.TimeFrame = 0;
            gk.StartDate = 0;
            gk.EndDate = 0;
            gk.GraphDataType = GraphDataType.NormalChart;
        }

        /// <summary>
        /// For tick ("BAR") keys only, it raises OnAddCurrentTickData when the transaction start is
        /// not after midnight of the exchange date and the exchange clock is already past the start
        /// time in seconds. For example, 10:30:15 gives 10·3600 + 30·60 + 15 = 37815, which is
        /// compared with ConvertTicksFromTime's result.
        /// </summary>
        private void RefreshChartValue()
        {
            try
            {
                if (gk.GraphName == "BAR")
                {
                    string exchangeDate = Constants.ExchangeTime.ToString("dd-MM-yyyy");
                    // DateTime.Parse of the dd-MM-yyyy text yields midnight of the exchange date.
                    if (!(gk.TranStartTime > DateTime.Parse(exchangeDate)))
                    {
                        int currentSeconds = Constants.ExchangeTime.Hour * 3600 + Constants.ExchangeTime.Minute * 60 + Constants.ExchangeTime.Second;
                        if (currentSeconds > CommonTradingUtils.ConvertTicksFromTime(gk.TranStartTime, exchangeDate, true) && (OnAddCurrentTickData != null))
                        {
                            OnAddCurrentTickData(gk);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteErrorLog(GeneralEvents.Reference, this, "RefreshChartValue : " + ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Only the technical view shows term info; it passes the view for the stored term id to
        /// the surface.
        /// </summary>
        private void SetTechViewTermInfo()
        {
            if (CurrentTranCode == TradeRequestTranCode.TechnicalView)
            {
                cq.SetTermInfo(StockViewCoreData.Reference.GetViewFromViewId(SelectedTechViewTerm));
            }
        }

        /// <summary>
        /// Shared by the tech-term event, which passes a term name, and by the chart refresh event,
        /// which passes the combo text. It stores the id first because SetChart and SetMissingGraph
        /// read SelectedTechViewTerm.
        /// </summary>
        private void RefreshLiveData(string e)
        {
            try
            {
                SelectedTechViewTerm = StockViewCoreData.Reference.GetViewIdFromViewName(e);
                SetChart(TradeRequestTranCode.TechnicalView, "");
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteErrorLog(GeneralEvents.Reference, this, "RefreshLiveData : " + ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Incremental redraw after buffer updates. It refreshes the last price and hover
        /// resolution, then picks the points to show. Normal charts show all points. Index charts
        /// reuse the whole list and keep NoOfPoints from the last draw. Tick charts show a trailing
        /// window of 90 points for company charts, 45 for tech term 2, and 15 otherwise.
        /// </summary>
        private void SetMissingGraph(GraphDataType dataType)
        {
            try
            {
                if (ChartBuffer == null)
                {
                    return;
                }

                if (ChartBuffer.GraphData.Data.Count > 0)
                {
                    // The last data point is treated as the latest traded price.
                    cq.LTP = Convert.ToDecimal(ChartBuffer.GraphData.Data.Last().Rate);
                    // Resolution is recalculated only while the hover time label is visible.
                    if (cq.ChartTime.Visibility == System.Windows.Visibility.Visible)
                    {
                        if (Dispatcher.Thread != System.Threading.Thread.CurrentThread)
                        {
                            Dispatcher.Invoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(delegate() { cq.SetResolutions(); }));
                        }
                        else
                        {
                            cq.SetResolutions();
                        }
                    }
                }

                if (dataType == GraphDataType.NormalChart)
                {
                    cq.Chartdata = ChartBuffer.GraphData.Data;
                    cq.NoOfPoints = cq.Chartdata.Count;
                }
                else if (dataType == GraphDataType.IndexChart)
                {
                    cq.Chartdata = ChartBuffer.GraphData.Data;
                } // BarChart
                else if (CurrentTranCode == TradeRequestTranCode.CompanyChart)
                {
                    // Difference counts the points before the window. For example, 120 points give
                    // Difference 30 and a window of 90; 60 points give Difference 0 and a window
                    // of all 60.
                    if (ChartBuffer.GraphData.Data.Count >= 90)
                    {
                        cq.Difference = ChartBuffer.GraphData.Data.Count - 90;
                        // Passes the surface's current point count along with the window size, so
                        // the previous zoom level feeds into the selection.
                        cq.Chartdata = Functions.GetValues(ChartBuffer.GraphData.Data, cq.NoOfPoints, 90);
                    }
                    else if (ChartBuffer.GraphData.Data.Count < 90)
                    {
                        cq.Difference = 0;
                        cq.Chartdata = Functions.GetValues(ChartBuffer.GraphData.Data, cq.NoOfPoints, ChartBuffer.GraphData.Data.Count);
                    }
                }
                else if (SelectedTechViewTerm == 2)
                {
                    if (ChartBuffer.GraphData.Data.Count >= 45)
                    {
                        cq.Difference = ChartBuffer.GraphData.Data.Count - 45;
                        cq.Chartdata = Functions.GetValues(ChartBuffer.GraphData.Data, cq.NoOfPoints, 45);
                    }
                    else if (ChartBuffer.GraphData.Data.Count < 45)
                    {
                        cq.Difference = 0;
                        cq.Chartdata = Functions.GetValues(ChartBuffer.GraphData.Data, cq.NoOfPoints, ChartBuffer.GraphData.Data.Count);
                    }
                }
                else if (ChartBuffer.GraphData.Data.Count >= 15)
                {
                    cq.Difference = ChartBuffer.GraphData.Data.Count - 15;
                    cq.Chartdata = Functions.GetValues(ChartBuffer.GraphData.Data, cq.NoOfPoints, 15);
                }
                else if (ChartBuffer.GraphData.Data.Count < 15)
                {
                    cq.Difference = 0;
                    cq.Chartdata = Functions.GetValues(ChartBuffer.GraphData.Data, cq.NoOfPoints, ChartBuffer.GraphData.Data.Count);
                }
                // Point count is synced to whatever was selected before the surface is
                // re-initialised.
                cq.NoOfPoints = cq.Chartdata.Count;
                if (Dispatcher.Thread != System.Threading.Thread.CurrentThread)
                {
                    Dispatcher.Invoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(delegate() { cq.Initialize(); }));
                }
                else
                {
                    cq.Initialize();
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteErrorLog(GeneralEvents.Reference, this, "SetMissingGraph : " + ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Switching the index term drops the built graphs and the request for the old key. It then
        /// records the new view name as the index chart's template option. gk is not rebuilt here,
        /// so the removal targets the previous term's key.
        /// </summary>
        private void cbTermType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string cbSelectedValue = cbTermType.SelectedItem.ToString();

            ClearData();

            ChartDataManager.GetInstance().RemoveChartRequest(this, gk, false, null);

            StockViewCoreData.Reference.SetTemplateOption(TradeRequestTranCode.IndexChart, cbSelectedValue);
            // Marked handled so the selection change does not bubble to parent controls.
            e.Handled = true;
        }

        /// <summary>
        /// Full redraw after a fill or a ready buffer from SetChart. It also sets the chart type on
        /// the surface. For index charts, GraphValues offsets past all but the last 100 points, so
        /// 250 points give 150. With 100 or fewer points, GraphValues keeps its previous value.
        /// </summary>
        private void RefreshWorker(GraphDataType dataType)
        {
            try
            {
                // With no points, the price and resolution are left as they were but the surface
                // is still re-initialised below.
                if (ChartBuffer.GraphData.Data.Count > 0)
                {
                    cq.LTP = Convert.ToDecimal(ChartBuffer.GraphData.Data.Last().Rate);
                    if (cq.ChartTime.Visibility == System.Windows.Visibility.Visible)
                    {
                        if (Dispatcher.Thread != System.Threading.Thread.CurrentThread)
                        {
                            Dispatcher.Invoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(delegate() { cq.SetResolutions(); }));
                        }
                        else
                        {
                            cq.SetResolutions();
                        }
                    }
                }
                cq.CharType = dataType;
                if (dataType == GraphDataType.NormalChart)
                {
                    cq.Difference = 0;
                    cq.Chartdata = ChartBuffer.GraphData.Data;
                    cq.GraphValues = 0;
                }
                else if (dataType == GraphDataType.IndexChart)
                {
                    cq.Difference = 0;
                    cq.Chartdata = ChartBuffer.GraphData.Data;
                    if (ChartBuffer.GraphData.Data.Count > 100)
                    {
                        cq.GraphValues = ChartBuffer.GraphData.Data.Count - 100;
                    }
                }
                else
                {
                    // Same window sizes as SetMissingGraph: 90 for company, 45 for tech term 2,
                    // and 15 otherwise. Difference is the buffer count minus that window, so 200
                    // points with term 2 give 155.
                    if (CurrentTranCode == TradeRequestTranCode.CompanyChart)
                    {
                        cq.Difference = ChartBuffer.GraphData.Data.Count - 90;
                        cq.Chartdata = Functions.GetValues(ChartBuffer.GraphData.Data, cq.NoOfPoints, 90);
                    }
                    else if (SelectedTechViewTerm == 2)
                    {
                        cq.Difference = ChartBuffer.GraphData.Data.Count - 45;
                        cq.Chartdata = Functions.GetValues(ChartBuffer.GraphData.Data, cq.NoOfPoints, 45);
                    }
                    else
                    {
                        cq.Difference = ChartBuffer.GraphData.Data.Count - 15;
                        cq.Chartdata = Functions.GetValues(ChartBuffer.GraphData.Data, cq.NoOfPoints, 15);
                    }
                    cq.GraphValues = 0;
                }
                cq.NoOfPoints = cq.Chartdata.Count;
                if (Dispatcher.Thread != System.Threading.Thread.CurrentThread)
                {
                    Dispatcher.Invoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(delegate() { cq.Initialize(); }));
                }
                else
                {
                    cq.Initialize();
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteErrorLog(GeneralEvents.Reference, this, "RefreshWorker : " + ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Wheel up zooms in and wheel down zooms out, while a zero delta does nothing. The event
        /// is marked handled so an enclosing scroll viewer does not also scroll.
        /// </summary>
        private void ChartCanvas_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            try
            {
                if (e.Delta > 0)
                {
                    cq.ZoomIn();
                }
                else if (e.Delta < 0)
                {
                    cq.ZoomOut();
                }


                e.Handled = true;
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteErrorLog(GeneralEvents.Reference, this, "ChartCanvas_MouseWheel : " + ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Company mode positions the hover time label next to the pointer while it is inside the
        /// plotted area. Technical mode passes the pointer to the surface's point matching.
        /// Positions are relative to this control and are compared with the chart rectangle's width
        /// and height.
        /// </summary>
        private void ChartCanvas_MouseMove(object sender, MouseEventArgs e)
        {
            Point position = e.GetPosition(this);
            try
            {
                if (CurrentTranCode == TradeRequestTranCode.CompanyChart)
                {


                    if (cq.RecChartArea.Contains(position))
                    {
                        if (cq.IsLocationwithin(position))
                        {
                            TranslateTransform transTemp = new TranslateTransform();
                            Size timeSize = cq.ChartTime.RenderSize;
                            Rect chartRect = cq.RecChartArea;
                            // Default placement is 5 pixels right of the pointer. For example,
                            // with a 400×300 chart and an 80×20 label at (350,100), 430 exceeds
                            // 400 while 120 stays under 300, so the third branch puts the label at
                            // X = 350 − 5 − 80 = 265, Y = 100.
                            if (position.Y + timeSize.Height < chartRect.Height && position.X + timeSize.Width < chartRect.Width)
                            {
                                transTemp.X = position.X + 5;
                                transTemp.Y = position.Y;
                            }
                            else if (position.Y + timeSize.Height > chartRect.Height)
                            {
                                if (position.X + timeSize.Width > chartRect.Width)
                                    transTemp.X = position.X - 5 - timeSize.Width;
                                else
                                    transTemp.X = position.X + 5;
                                transTemp.Y = position.Y - timeSize.Height;
                            }
                            else if (position.X + timeSize.Width > chartRect.Width)
                            {
                                transTemp.X = position.X - 5 - timeSize.Width;
                                transTemp.Y = position.Y;
                            }
                            cq.ChartTime.RenderTransform = transTemp;
                            cq.ChartTime.Visibility = System.Windows.Visibility.Visible;
                        }
                        else
                        {
                            cq.ChartTime.Visibility = System.Windows.Visibility.Hidden;
                        }
                    }
                    else
                    {
                        cq.ChartTime.Visibility = System.Windows.Visibility.Hidden;
                    }
                }
                else if (CurrentTranCode == TradeRequestTranCode.TechnicalView)
                {
                    if (cq.RecChartArea.Contains(position))
                    {
                        // Hovering in the technical view clears the shared zoom flag before
                        // matching the point under the pointer.
                        CommonTradingUtils.IsChartZoom = false;
                         cq.TechNicalViewMatchwithinPoint(position);
                    }

                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteErrorLog(GeneralEvents.Reference, this, "ChartCanvas_MouseMove : " + ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Lets the surface recompute its layout-dependent values whenever the canvas is resized.
        /// </summary>
        private void ObjCanvas_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            cq.ResetValuesOnSizeChange();
        }

        /// <summary>
        /// Swallowed so a double-click on the term combo does not reach the container's
        /// double-click handler and open a chart.
        /// </summary>
        private void cbTermType_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Snapshots every registered key that shares this control's scrip, data type and graph
        /// name. Inside the loop, gk is that local key and not the field. A key is removed from the
        /// built set only when its single listener is a ChartContainer, so keys shared with other
        /// listeners stay built.
        /// </summary>
        public void ClearData()
        {
            List<GraphKey> FilteredGraphKeyList = ChartDataManager.GetInstance().ChartDataFullKeys.Keys.Where(e => isWindowObjectMatching(e)).ToList();

            foreach (GraphKey gk in FilteredGraphKeyList)
            {
                if (ChartDataManager.GetInstance().ChartDataFullKeys[gk].Expressions.Count == 1)
                {
                    if (ChartDataManager.GetInstance().ChartDataFullKeys[gk].Expressions[0] is ChartContainer)
                    {
                        Logger.Logger.WriteInfoLog(GeneralEvents.Reference, this, "ClearData : " + gk.ToString());
                        ChartDataManager.BuiltChartGraphKeys.Remove(gk);
                    }
                }
            }
        }

        /// <summary>
        /// Time frame and dates are not compared, so keys for different intraday terms of the same
        /// scrip and graph all match.
        /// </summary>
        private bool isWindowObjectMatching(GraphKey graphKey)
        {
            return graphKey.ScripCode == gk.ScripCode
                && graphKey.GraphDataType == gk.GraphDataType
                && graphKey.GraphName == gk.GraphName;
        }
    }
}
