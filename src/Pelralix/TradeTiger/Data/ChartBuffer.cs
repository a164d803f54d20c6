/*
 * Keeps the bar series for one chart key and keeps it current as live ticks arrive. The
 * constructor copies the requested key into BaseKey and sets a start and end period window.
 * CalculateIntervalData then loads base bars from ChartDataHolder, attaches corporate actions,
 * filters by session and adjusts for corporate actions if asked. It either keeps the bars as they
 * are or hands them to Update to rebuild them at the requested periodicity. Live ticks enter
 * through CalculateIntradayInMinute, and Progress, IsDataAvail, LastDuration and
 * IsInterValCalculated carry state from the bulk load into that live path. Results go out through
 * static events shared by all buffers, and pivot source bars go into the shared
 * Constants.dicChartPivotData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Global;


namespace Pelralix.TradeTiger.Data
{
    public partial class ChartBuffer
    {
        /// <summary>
        /// Objects attached to this buffer; AddExpression and RemoveExpression lock on this list
        /// itself, so any other writer should take the same lock.
        /// </summary>
        public List<object> Expressions;
        /// <summary>
        /// Backing store for GraphData; CalculateIntervalData may replace the whole object, while
        /// Update and the live path change its Data list in place.
        /// </summary>
        private GraphData graphData;
        /// <summary>
        /// For intraday kinds, the end of the current bucket in TimeInSec units, with bars stamped
        /// LastDuration - 1; for daily data Update stores the last bar's date here instead.
        /// </summary>
        private int lastDuration;
        /// <summary>
        /// Cumulative quantity of the previous daily tick; the next tick's quantity minus this is
        /// the volume added to the current period bar.
        /// </summary>
        private long lastQuantityValue;
        /// <summary>
        /// Set by Update for intraday kinds; live aggregation into longer intervals is skipped
        /// until it is true.
        /// </summary>
        private bool isInterValCalculated;
        /// <summary>
        /// Status code string; CalculateIntervalData sets it to "4" after a non-empty load, which
        /// arms a one-time fill notification on the next add or update.
        /// </summary>
        private string progress;
        /// <summary>
        /// Guards that one-time notification so it fires at most once per buffer.
        /// </summary>
        private bool isDataAvail;
        /// <summary>
        /// Separate copy of the requested key, used to fetch base data and corporate actions.
        /// </summary>
        private GraphKey baseKey;
        /// <summary>
        /// Bounds of the history window passed to ChartDataHolder for pivot loads; once set, their
        /// setters only widen the range.
        /// </summary>
        private string startPeriod;
        private string endPeriod;
        /// <summary>
        /// The constructor replaces this with its argument; the initializer only keeps it non-null
        /// before that.
        /// </summary>
        private GraphKey currentKey = new GraphKey();
        /// <summary>
        /// GraphKey is assigned first because both KeyHandler.ToTradingDate calls and the
        /// StartPeriod setter read it.
        /// </summary>
        public ChartBuffer(GraphKey graphKey)
        {
            Expressions = new List<object>();
            GraphKey = graphKey;
            // BaseKey is filled field by field, so it is a separate object and later changes to
            // the passed key do not reach it.
            BaseKey = new GraphKey();
            GraphData = new GraphData();
            BaseKey.DataType = graphKey.DataType;
            BaseKey.ScripCode = graphKey.ScripCode;
            BaseKey.Exchange = graphKey.Exchange;
            BaseKey.Periodicity = graphKey.Periodicity;
            BaseKey.StartDate = graphKey.StartDate;
            BaseKey.EndDate = graphKey.EndDate;
            switch (graphKey.DataType)
            {
                case Constants.GraphDataType.Daily:
                    // Daily history runs from the placeholder "1" to the day before the trading
                    // date. StartPeriod is set first, so EndPeriod is compared against a null
                    // endPeriod, which sorts below any string, and is therefore stored.
                    StartPeriod = "1";
                    DateTime endDate = KeyHandler.ToTradingDate(GraphKey.ScripCode, Convert.ToInt32(Constants.ExchangeTime.ToString(Constants.DateFormat)));
                    // One calendar day is taken off the date returned by ToTradingDate; the result
                    // is not passed through ToTradingDate again.
                    endDate = endDate.AddDays(-1);
                    EndPeriod = endDate.ToString(Constants.DateFormat);
                    break;
                case Constants.GraphDataType.IntraDay:
                    // Intraday buffers start with the placeholder "1" at both ends.
                    StartPeriod = "1";
                    EndPeriod = "1";
                    break;
                case Constants.GraphDataType.IntradayPivot:
                    DateTime etLive = KeyHandler.ToTradingDate(GraphKey.ScripCode, Convert.ToInt32(Constants.ExchangeTime.ToString(Constants.DateFormat)));
                    // A StartDate of zero means no range was given, so the window is seven to one
                    // calendar days before the trading date. EndPeriod is set first here while
                    // startPeriod is still null, so it is stored unconditionally.
                    if (graphKey.StartDate == 0)
                    {
                        EndPeriod = (etLive.AddDays(-1)).ToString(Constants.DateFormat);
                        StartPeriod = (etLive.AddDays(-7)).ToString(Constants.DateFormat);
                    }
                    else
                    {
                        // An explicit range is taken from the key as given.
                        EndPeriod = graphKey.EndDate.ToString();
                        StartPeriod = graphKey.StartDate.ToString();
                    }
                    break;
            }
        }
        public GraphData GraphData
        {
            get { return graphData; }
            set { graphData = value; }
        }
        public GraphKey GraphKey
        {
            get { return currentKey; }
            set { currentKey = value; }
        }
        public int LastDuration
        {
            get { return lastDuration; }
            set { lastDuration = value; }
        }
        private long lastQuantity
        {
            get { return lastQuantityValue; }
            set { lastQuantityValue = value; }
        }
        public bool IsInterValCalculated
        {
            get { return isInterValCalculated; }
            set { isInterValCalculated = value; }
        }
        public string Progress
        {
            get { return progress; }
            set { progress = value; }
        }
        public bool IsDataAvail
        {
            get { return isDataAvail; }
            set { isDataAvail = value; }
        }
        public GraphKey BaseKey
        {
            get { return baseKey; }
            set { baseKey = value; }
        }
        /// <summary>
        /// The first value is always stored; later values replace it only if they sort lower as
        /// strings, which means earlier for equal-length digit dates. For intraday kinds the
        /// placeholder "1" is also replaced by any value, since "1" sorts below a date beginning
        /// with a higher digit and would never move otherwise.
        /// </summary>
        public string StartPeriod
        {
            get { return startPeriod; }
            set
            {
                if (startPeriod == null)
                {
                    startPeriod = value;
                }
                else if (string.Compare(startPeriod, value) > 0)
                {
                    startPeriod = value;
                }
                else if (GraphKey.DataType == Constants.GraphDataType.IntradayPivot || GraphKey.DataType == Constants.GraphDataType.IntraDay)
                {
                    if (startPeriod == "1")
                    {
                        startPeriod = value;
                    }
                }
            }
        }
        /// <summary>
        /// While no start period exists the value is stored as given; afterwards it only moves to a
        /// value that sorts higher, so the range end never moves back.
        /// </summary>
        public string EndPeriod
        {
            get { return endPeriod; }
            set
            {
                if (startPeriod == null)
                {
                    endPeriod = value;
                }
                else if (string.Compare(endPeriod, value) < 0)
                {
                    endPeriod = value;
                }
            }
        }
        #region Event
        /// <summary>
        /// Raised after a bulk load, or after the first live bar that follows one, with a flag
        /// passed through from CalculateIntervalData.
        /// </summary>
        public delegate void OnDataFillHandler(ChartBuffer sender, bool ismissingTick);
        /// <summary>
        /// Static, so every ChartBuffer shares one subscriber list; handlers must use the sender to
        /// tell buffers apart.
        /// </summary>
        private static OnDataFillHandler onDataFill;
        public static event OnDataFillHandler OnDataFill
        {
            // Combines the handler into a snapshot and swaps it in with CompareExchange. If
            // another thread changed the list in the meantime the swap fails and the loop retries
            // on the new value, so no subscription is lost and no lock is taken.
            add
            {
                OnDataFillHandler onDataFillHandler = onDataFill;
                OnDataFillHandler onDataFillHandler2;
                do
                {
                    onDataFillHandler2 = onDataFillHandler;
                    OnDataFillHandler value2 = (OnDataFillHandler)Delegate.Combine(onDataFillHandler2, value);
                    onDataFillHandler = System.Threading.Interlocked.CompareExchange<OnDataFillHandler>(ref onDataFill, value2, onDataFillHandler2);
                }
                while (onDataFillHandler != onDataFillHandler2);
            }
            // Same retry loop as add, using Delegate.Remove; removing a handler that is not
            // subscribed leaves the list unchanged.
            remove
            {
                OnDataFillHandler onDataFillHandler = onDataFill;
                OnDataFillHandler onDataFillHandler2;
                do
                {
                    onDataFillHandler2 = onDataFillHandler;
                    OnDataFillHandler value2 = (OnDataFillHandler)Delegate.Remove(onDataFillHandler2, value);
                    onDataFillHandler = System.Threading.Interlocked.CompareExchange<OnDataFillHandler>(ref onDataFill, value2, onDataFillHandler2);
                }
                while (onDataFillHandler != onDataFillHandler2);
            }
        }

        /// <summary>
        /// Passes this buffer as the sender; nothing happens when no handler is subscribed.
        /// </summary>
        private void OnDataFiller(bool ismissingTick)
        {
            if (onDataFill != null)
            {
                onDataFill(this, ismissingTick);
            }
        }
        /// <summary>
        /// Signature shared by the progress and no-data events; status is a short code string.
        /// </summary>
        public delegate void OnDataProgressHandler(ChartBuffer sender, string status);
        private static OnDataProgressHandler onDataProgress;
        public static event OnDataProgressHandler OnDataProgress
        {
            add
            {
                OnDataProgressHandler onDataProgressHandler = onDataProgress;
                OnDataProgressHandler onDataProgressHandler2;
                do
                {
                    onDataProgressHandler2 = onDataProgressHandler;
                    OnDataProgressHandler value2 = (OnDataProgressHandler)Delegate.Combine(onDataProgressHandler2, value);
                    onDataProgressHandler = System.Threading.Interlocked.CompareExchange<OnDataProgressHandler>(ref onDataProgress, value2, onDataProgressHandler2);
                }
                while (onDataProgressHandler != onDataProgressHandler2);
            }
            remove
            {
                OnDataProgressHandler onDataProgressHandler = onDataProgress;
                OnDataProgressHandler onDataProgressHandler2;
                do
                {
                    onDataProgressHandler2 = onDataProgressHandler;
                    OnDataProgressHandler value2 = (OnDataProgressHandler)Delegate.Remove(onDataProgressHandler2, value);
                    onDataProgressHandler = System.Threading.Interlocked.CompareExchange<OnDataProgressHandler>(ref onDataProgress, value2, onDataProgressHandler2);
                }
                while (onDataProgressHandler != onDataProgressHandler2);
            }
        }

        /// <summary>
        /// Called from JoinQueuingCalculation after Progress has been set, so handlers already see
        /// the new value.
        /// </summary>
        private void OnDataFilling(string status)
        {
            if (onDataProgress != null)
            {
                onDataProgress(this, status);
            }
        }
        /// <summary>
        /// A subscriber list separate from OnDataProgress, raised only by OnNoDataFilling.
        /// </summary>
        private static OnDataProgressHandler onNoDataProgress;
        public static event OnDataProgressHandler OnNoDataProgress
        {
            add
            {
                OnDataProgressHandler onDataProgressHandler = onNoDataProgress;
                OnDataProgressHandler onDataProgressHandler2;
                do
                {
                    onDataProgressHandler2 = onDataProgressHandler;
                    OnDataProgressHandler value2 = (OnDataProgressHandler)Delegate.Combine(onDataProgressHandler2, value);
                    onDataProgressHandler = System.Threading.Interlocked.CompareExchange<OnDataProgressHandler>(ref onNoDataProgress, value2, onDataProgressHandler2);
                }
                while (onDataProgressHandler != onDataProgressHandler2);
            }
            remove
            {
                OnDataProgressHandler onDataProgressHandler = onNoDataProgress;
                OnDataProgressHandler onDataProgressHandler2;
                do
                {
                    onDataProgressHandler2 = onDataProgressHandler;
                    OnDataProgressHandler value2 = (OnDataProgressHandler)Delegate.Remove(onDataProgressHandler2, value);
                    onDataProgressHandler = System.Threading.Interlocked.CompareExchange<OnDataProgressHandler>(ref onNoDataProgress, value2, onDataProgressHandler2);
                }
                while (onDataProgressHandler != onDataProgressHandler2);
            }
        }
        /// <summary>
        /// Raised after a new bar or tick is appended to GraphData.Data.
        /// </summary>
        public delegate void OnDataAddHandler(ChartBuffer sender);
        private static OnDataAddHandler onDataAdd;
        public static event OnDataAddHandler OnDataAdd
        {
            add
            {
                OnDataAddHandler onDataAddHandler = onDataAdd;
                OnDataAddHandler onDataAddHandler2;
                do
                {
                    onDataAddHandler2 = onDataAddHandler;
                    OnDataAddHandler value2 = (OnDataAddHandler)Delegate.Combine(onDataAddHandler2, value);
                    onDataAddHandler = System.Threading.Interlocked.CompareExchange<OnDataAddHandler>(ref onDataAdd, value2, onDataAddHandler2);
                }
                while (onDataAddHandler != onDataAddHandler2);
            }
            remove
            {
                OnDataAddHandler onDataAddHandler = onDataAdd;
                OnDataAddHandler onDataAddHandler2;
                do
                {
                    onDataAddHandler2 = onDataAddHandler;
                    OnDataAddHandler value2 = (OnDataAddHandler)Delegate.Remove(onDataAddHandler2, value);
                    onDataAddHandler = System.Threading.Interlocked.CompareExchange<OnDataAddHandler>(ref onDataAdd, value2, onDataAddHandler2);
                }
                while (onDataAddHandler != onDataAddHandler2);
            }
        }

        /// <summary>
        /// Subscribers run first. Then, if a load has finished (Progress "4") and no notification
        /// has been sent, IsDataAvail is set before JoinQueuingCalculation and the fill event, so a
        /// handler that adds data cannot enter this block a second time.
        /// </summary>
        private void OnDataAdded()
        {
            if (onDataAdd != null)
            {
                onDataAdd(this);
            }
            if (this.Progress == "4")
            {
                if (!this.IsDataAvail)
                {
                    this.IsDataAvail = true;
                    this.JoinQueuingCalculation("4");
                    this.OnDataFiller(false);
                }
            }
        }
        /// <summary>
        /// Raised after an existing bar has been changed in place or replaced.
        /// </summary>
        public delegate void OnDataUpdateHandler(ChartBuffer sender);
        private static OnDataUpdateHandler onDataUpdate;
        public static event OnDataUpdateHandler OnDataUpdate
        {
            add
            {
                OnDataUpdateHandler onDataUpdateHandler = onDataUpdate;
                OnDataUpdateHandler onDataUpdateHandler2;
                do
                {
                    onDataUpdateHandler2 = onDataUpdateHandler;
                    OnDataUpdateHandler value2 = (OnDataUpdateHandler)Delegate.Combine(onDataUpdateHandler2, value);
                    onDataUpdateHandler = System.Threading.Interlocked.CompareExchange<OnDataUpdateHandler>(ref onDataUpdate, value2, onDataUpdateHandler2);
                }
                while (onDataUpdateHandler != onDataUpdateHandler2);
            }
            remove
            {
                OnDataUpdateHandler onDataUpdateHandler = onDataUpdate;
                OnDataUpdateHandler onDataUpdateHandler2;
                do
                {
                    onDataUpdateHandler2 = onDataUpdateHandler;
                    OnDataUpdateHandler value2 = (OnDataUpdateHandler)Delegate.Remove(onDataUpdateHandler2, value);
                    onDataUpdateHandler = System.Threading.Interlocked.CompareExchange<OnDataUpdateHandler>(ref onDataUpdate, value2, onDataUpdateHandler2);
                }
                while (onDataUpdateHandler != onDataUpdateHandler2);
            }
        }

        /// <summary>
        /// Runs the same one-time fill check as OnDataAdded, so whichever of add or update comes
        /// first after a load triggers it.
        /// </summary>
        private void OnDataUpdated()
        {
            if (onDataUpdate != null)
            {
                onDataUpdate(this);
            }
            if (this.Progress == "4")
            {
                if (!this.IsDataAvail)
                {
                    this.IsDataAvail = true;
                    this.JoinQueuingCalculation("4");
                    this.OnDataFiller(false);
                }
            }
        }
        #endregion
        public delegate List<GraphDataItem> CalculateIntradayHandler(GraphKey gkey, GraphData gData);
        /// <summary>
        /// Rebuilds GraphData from the holders and announces the result. The steps run in this
        /// order: gather base bars, attach corporate actions, filter by session, adjust, set or
        /// aggregate, sort, record pivot bars, raise OnDataFill. An exception in the outer part is
        /// reported through RaiseMessage, and the fill event is then not raised.
        /// </summary>
        internal void CalculateIntervalData(bool ismissingTick = false)
        {
            try
            {
                GraphData gdata = null;
                if (this.GraphKey.DataType == Constants.GraphDataType.IntradayPivot)
                {
                    // Pivot loads read today's intraday series through this key, plus BaseKey's
                    // history between StartPeriod and EndPeriod.
                    GraphKey chartCorporateAction = new GraphKey();
                    chartCorporateAction.DataType = Constants.GraphDataType.IntraDay;
                    chartCorporateAction.Exchange = this.GraphKey.Exchange;
                    chartCorporateAction.ScripCode = this.GraphKey.ScripCode;
                    chartCorporateAction.Periodicity = chartCorporateAction.Periodicity;
                    gdata = new GraphData();
                    // Derived actions for this scrip and market take precedence; only when none
                    // exist does the code fall back to CorporateActionHolder.GetData.
                    List<CorporateAction> chartCASplit = CorporateActionHolder.lstCADerived.Where(this.IsPivotBaseAction).ToList<CorporateAction>();
                    if (chartCASplit != null && chartCASplit.Count > 0)
                    {
                        gdata.AddCorporateAction(chartCASplit);
                    }
                    else
                    {
                        gdata.AddCorporateAction(CorporateActionHolder.GetData(this.BaseKey.Exchange, this.BaseKey.ScripCode));
                    }

                    // The filter mode depends on GeneralLogic flags and the scrip code. With both
                    // the intraday-data and tick-calc flags on, bars are kept unfiltered. For
                    // scrip codes "11" and "16" without tick calc, bars up to the session end are
                    // kept when intraday data is on; otherwise the history is cut to the session
                    // and today's bars are kept from session start. Every other case keeps bars
                    // from session start onward.
                    if (GeneralLogic.Reference.IsDataForIntraday() && GeneralLogic.Reference.IsTickCalsIntraday())
                    {
                        // Today's bars are added first and the history is then inserted at index
                        // 0, so the list runs from older days to newer ones.
                        gdata.Data.AddRange(this.CalculateIntraday(ChartDataHolder.Reference.GetGraphData(chartCorporateAction).Data.ToList()));
                        gdata.Data.InsertRange(0, this.CalculateIntraday(ChartDataHolder.Reference.GetGraphData(this.BaseKey, this.StartPeriod, this.EndPeriod).Data.ToList()));
                    }
                    else if (GeneralLogic.Reference.IsDataForIntraday() && !GeneralLogic.Reference.IsTickCalsIntraday() && (chartCorporateAction.ScripCode == "11" || chartCorporateAction.ScripCode == "16"))
                    {
                        gdata.Data.AddRange(this.CalculateIntraday(ChartDataHolder.Reference.GetGraphData(chartCorporateAction).Data.ToList()).FindAll(d => d.TimeInSec <= KeyHandler.GetSessionEnd(chartCorporateAction.ScripCode, d.Date.ToString(), true)));
                        gdata.Data.InsertRange(0, this.CalculateIntraday(ChartDataHolder.Reference.GetGraphData(this.BaseKey, this.StartPeriod, this.EndPeriod).Data.ToList()).FindAll(d => d.TimeInSec <= KeyHandler.GetSessionEnd(chartCorporateAction.ScripCode, d.Date.ToString(), true)));
                    }
                    else if (!GeneralLogic.Reference.IsTickCalsIntraday() && (chartCorporateAction.ScripCode == "11" || chartCorporateAction.ScripCode == "16"))
                    {
                        gdata.Data.AddRange(this.CalculateIntraday(ChartDataHolder.Reference.GetGraphData(chartCorporateAction).Data.ToList()).FindAll(d => d.TimeInSec >= KeyHandler.GetSessionStart(chartCorporateAction.ScripCode, d.Date.ToString(), true)));
                        gdata.Data.InsertRange(0, this.CalculateIntraday(ChartDataHolder.Reference.GetGraphData(this.BaseKey, this.StartPeriod, this.EndPeriod).Data.ToList()).FindAll(d => d.TimeInSec >= KeyHandler.GetSessionStart(chartCorporateAction.ScripCode, d.Date.ToString(), true) && d.TimeInSec <= KeyHandler.GetSessionEnd(chartCorporateAction.ScripCode, d.Date.ToString(), true)));
                    }
                    else
                    {
                        gdata.Data.AddRange(this.CalculateIntraday(ChartDataHolder.Reference.GetGraphData(chartCorporateAction).Data.ToList()).FindAll(d => d.TimeInSec >= KeyHandler.GetSessionStart(chartCorporateAction.ScripCode, d.Date.ToString(), true)));
                        gdata.Data.InsertRange(0, this.CalculateIntraday(ChartDataHolder.Reference.GetGraphData(this.BaseKey, this.StartPeriod, this.EndPeriod).Data.ToList()).FindAll(d => d.TimeInSec >= KeyHandler.GetSessionStart(chartCorporateAction.ScripCode, d.Date.ToString(), true)));
                    }
                }
                else
                {
                    gdata = new GraphData();
                    // Non-pivot loads use the full BaseKey series, with no date window.
                    GraphData baseData = ChartDataHolder.Reference.GetGraphData(this.BaseKey);
                    List<CorporateAction> chartCASplit = CorporateActionHolder.lstCADerived.Where(this.IsBaseAction).ToList<CorporateAction>();
                    if (chartCASplit != null && chartCASplit.Count > 0)
                    {
                        gdata.AddCorporateAction(chartCASplit);
                    }
                    else
                    {
                        gdata.AddCorporateAction(CorporateActionHolder.GetData(this.BaseKey.Exchange, this.BaseKey.ScripCode));
                    }

                    // Only intraday series get the session filter; daily and other kinds copy the
                    // base bars as they are.
                    if (this.GraphKey.DataType == Constants.GraphDataType.IntraDay)
                    {
                        if (GeneralLogic.Reference.IsDataForIntraday() && GeneralLogic.Reference.IsTickCalsIntraday())
                        {
                            gdata.Data.AddRange(this.CalculateIntraday(baseData.Data.ToList()));
                        }
                        else if (GeneralLogic.Reference.IsDataForIntraday() && !GeneralLogic.Reference.IsTickCalsIntraday() && (this.GraphKey.ScripCode == "11" || this.GraphKey.ScripCode == "16"))
                        {
                            // These predicates, defined at the end of the class, use the session
                            // bounds with the true flag, as the pivot branch does.
                            gdata.Data.AddRange(this.CalculateIntraday(baseData.Data.ToList()).FindAll(this.IsBeforeSessionEnd));
                        }
                        else if (!GeneralLogic.Reference.IsTickCalsIntraday() && (this.GraphKey.ScripCode == "11" || this.GraphKey.ScripCode == "16"))
                        {
                            gdata.Data.AddRange(this.CalculateIntraday(baseData.Data.ToList()).FindAll(this.IsWithinSession));
                        }
                        else
                        {
                            gdata.Data.AddRange(this.CalculateIntraday(baseData.Data.ToList()).FindAll(this.IsAfterSessionStart));
                        }
                    }
                    else
                    {
                        gdata.Data.AddRange(baseData.Data.ToList());
                    }
                }
                // Adjustment runs only when the key asks for it. Daily data passes a null key to
                // Reflect, intraday kinds pass their own key, and other data types stay
                // unadjusted.
                if (this.GraphKey.CorpActionAdjusted != 0)
                {
                    if (this.GraphKey.DataType == Constants.GraphDataType.Daily)
                    {
                        gdata = CorporateActionCalculation.Reflect(gdata, null);
                    }
                    else if (this.GraphKey.DataType == Constants.GraphDataType.IntraDay || this.GraphKey.DataType == Constants.GraphDataType.IntradayPivot)
                    {
                        gdata = CorporateActionCalculation.Reflect(gdata, this.GraphKey);
                    }
                }
                // An empty periodicity, or one equal to the base, means the bars are already at
                // the right interval and are taken whole. Any other periodicity goes through
                // Update, which swaps in cached bars at the requested interval; if Update finds
                // nothing, the previous GraphData stays.
                int periodicityLength = this.GraphKey.Periodicity.Length;
                if (periodicityLength.Equals(0) || this.GraphKey.Periodicity == this.BaseKey.Periodicity)
                {
                    this.GraphData = gdata;
                }
                else
                {
                    this.Update(gdata);
                }
                // An empty result still raises OnDataFill, but Progress is not set to "4", so
                // later ticks will not raise the one-time notification.
                if (this.GraphData.Data.Count == 0)
                {
                    this.OnDataFiller(ismissingTick);
                    return;
                }
                // Marks the load as complete; OnDataAdded and OnDataUpdated check for this value.
                this.Progress = "4";

                if (this.GraphData.Data.Count > 0)
                {
                    // SetPivotData picks from the last two items, so it relies on the order
                    // SortData produces here.
                    CommonLogic.SortData(this.GraphKey.DataType, this.GraphData.Data);
                }
                try
                {
                    // Errors in pivot capture are caught here so that the fill event at the end
                    // still fires.
                    DateTime previousDay = Constants.ExchangeTime.AddDays(-1);
                    // The previous calendar day is passed through ToTradingDate and formatted back
                    // to an int, to match each bar's integer Date field.
                    previousDay = KeyHandler.ToTradingDate(this.GraphKey.ScripCode, int.Parse(previousDay.ToString(Constants.DateFormat)));
                    int previousDate = int.Parse(previousDay.ToString(Constants.DateFormat));
                    GraphDataItem gd = this.GraphData.Data.FirstOrDefault(d => d.Date == previousDate);
                    if (gd != null)
                    {
                        // For EOD keys the previous trading day's bar becomes the pivot source. If
                        // PivotLevels holds values under the scrip-plus-exchange key, a new item
                        // built from their open, high, low and close is stored instead of the bar.
                        if (GraphKey.Periodicity == "38")//EOD
                        {
                            if (gd.Date == previousDate)
                            {
                                // An existing entry for the same scrip, exchange and periodicity
                                // is overwritten under its own key; otherwise a new entry is added
                                // under this buffer's key.
                                GraphKey gkEOD = Constants.dicChartPivotData.Keys.FirstOrDefault(this.IsSamePivotKey);
                                if (gkEOD == null)
                                {
                                    // The lookup key is the scrip code and exchange strings joined
                                    // with no separator.
                                    string endOfDayKey = GraphKey.ScripCode + GraphKey.Exchange;
                                    if (GraphKey.Periodicity == "38" && PivotLevels.DicPivotValues.Count > 0 && PivotLevels.DicPivotValues.ContainsKey(endOfDayKey))
                                    {
                                        GraphDataItem gdi = new GraphDataItem();
                                        gdi.CPrice = PivotLevels.DicPivotValues[endOfDayKey].Close;
                                        gdi.HPrice = PivotLevels.DicPivotValues[endOfDayKey].High;
                                        gdi.LPrice = PivotLevels.DicPivotValues[endOfDayKey].Low;
                                        gdi.OPrice = PivotLevels.DicPivotValues[endOfDayKey].Open;

                                        Constants.dicChartPivotData[this.GraphKey] = gdi;

                                    }
                                    else
                                    {
                                        Constants.dicChartPivotData[this.GraphKey] = gd;
                                    }
                                }
                                else
                                {
                                    string endOfDayKey = GraphKey.ScripCode + GraphKey.Exchange;
                                    if (GraphKey.Periodicity == "38" && PivotLevels.DicPivotValues.Count > 0 && PivotLevels.DicPivotValues.ContainsKey(endOfDayKey))
                                    {
                                        GraphDataItem gdi = new GraphDataItem();
                                        gdi.CPrice = PivotLevels.DicPivotValues[endOfDayKey].Close;
                                        gdi.HPrice = PivotLevels.DicPivotValues[endOfDayKey].High;
                                        gdi.LPrice = PivotLevels.DicPivotValues[endOfDayKey].Low;
                                        gdi.OPrice = PivotLevels.DicPivotValues[endOfDayKey].Open;

                                        Constants.dicChartPivotData[gkEOD] = gdi;

                                    }
                                    else
                                    {
                                        Constants.dicChartPivotData[gkEOD] = gd;
                                    }
                                }
                            }
                        }
                    }
                    // Weekly, monthly, quarterly, six-monthly and annual keys pick their pivot bar
                    // through SetPivotData, which stores it under this buffer's key, not the
                    // matched one. With no entry yet, at least two bars are needed because
                    // SetPivotData reads the last two items. With an entry, it is refreshed
                    // whatever the count, and a short list is caught and reported inside
                    // SetPivotData.
                    if (GraphKey.Periodicity == "41" || GraphKey.Periodicity == "44" || GraphKey.Periodicity == "47" || GraphKey.Periodicity == "50" || GraphKey.Periodicity == "53")
                    {
                        GraphKey gkWMQ = Constants.dicChartPivotData.Keys.FirstOrDefault(this.IsSameIntervalKey);

                        if (this.GraphData.Data.Count > 1 && gkWMQ == null)
                        {
                            this.SetPivotData(this.GraphKey);
                        }
                        else if (gkWMQ != null)
                        {
                            this.SetPivotData(this.GraphKey);
                        }
                    }
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.RaiseMessage(this, "[PivotValue]" + ex.Message);
                }
                // Raised after pivot handling whether or not that handling succeeded.
                this.OnDataFiller(ismissingTick);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseMessage(this, "[PivotValue]" + ex.Message);
            }
        }

        /// <summary>
        /// Chooses which of the last two bars is the latest completed period and stores it in
        /// dicChartPivotData under gk. Dates are padded to eight digits; in the yyyyMMdd layout
        /// this class slices elsewhere, characters 2-3 are the year's last two digits and
        /// characters 4-5 are the month.
        /// </summary>
        public void SetPivotData(GraphKey gk)
        {
            try
            {
                // H and L come from the second-to-last bar, epo and elo from the last bar.
                int H = -1;
                int L = 0;
                int epo = 0;
                int elo = 0;
                string lastRecord = this.GraphData.Data[this.GraphData.Data.Count - 1].Date.ToString();
                string endOfDayRecord = this.GraphData.Data[this.GraphData.Data.Count - 2].Date.ToString();
                if (!string.IsNullOrEmpty(lastRecord)) { lastRecord = lastRecord.PadLeft(8, '0'); }
                if (!string.IsNullOrEmpty(lastRecord))
                {
                    // A non-numeric pair leaves the value at zero, because TryParse writes zero on
                    // failure.
                    if (int.TryParse(lastRecord.Substring(2, 2), out epo)) { epo = lastRecord.Substring(2, 2).ToInt32(); }
                    if (int.TryParse(lastRecord.Substring(4, 2), out elo)) { elo = lastRecord.Substring(4, 2).ToInt32(); }
                }
                if (!string.IsNullOrEmpty(endOfDayRecord)) { endOfDayRecord = endOfDayRecord.PadLeft(8, '0'); }
                if (!string.IsNullOrEmpty(endOfDayRecord))
                {
                    if (int.TryParse(endOfDayRecord.Substring(2, 2), out H)) { H = endOfDayRecord.Substring(2, 2).ToInt32(); }
                    if (int.TryParse(endOfDayRecord.Substring(4, 2), out L)) { L = endOfDayRecord.Substring(4, 2).ToInt32(); }
                }
                GraphDataItem gd;
                switch (this.GraphKey.Periodicity)
                {
                    case "41"://Weekly
                    // If the last bar is dated today on the exchange clock, it is treated as still
                    // forming and the bar before it is used; otherwise the last bar is used.
                    case "38"://EOD
                        if (this.GraphData.Data.Last().Date == int.Parse(Constants.ExchangeTime.ToString(Constants.DateFormat)))
                        {
                            gd = this.GraphData.Data[this.GraphData.Data.Count - 2];
                        }
                        else
                        {
                            gd = this.GraphData.Data[this.GraphData.Data.Count - 1];
                        }
                        break;
                    case "44"://Monthly
                        // Equal month digits in the last two bars, for example both 03, pick the
                        // last bar; different months pick the second-to-last.
                        if (elo == L)
                        {
                            gd = this.GraphData.Data[this.GraphData.Data.Count - 1];
                        }
                        else
                        {
                            gd = this.GraphData.Data[this.GraphData.Data.Count - 2];
                        }
                        break;
                    case "47"://Quaterly
                        // A last-bar month of 3, 6, 9 or 12 picks the last bar; any other month
                        // picks the bar before it. A zero month from a failed parse also passes
                        // the divisibility test.
                        if (elo % 3 == 0)
                        {
                            gd = this.GraphData.Data[this.GraphData.Data.Count - 1];
                        }
                        else
                        {
                            gd = this.GraphData.Data[this.GraphData.Data.Count - 2];
                        }
                        break;
                    case "50"://Six Monthly
                        // Only months 6 and 12 pick the last bar.
                        if (elo % 6 == 0)
                        {
                            gd = this.GraphData.Data[this.GraphData.Data.Count - 1];
                        }
                        else
                        {
                            gd = this.GraphData.Data[this.GraphData.Data.Count - 2];
                        }
                        break;
                    case "53"://Annually
                        // Compares only the two-digit years of the last two bars.
                        if (epo == H)
                        {
                            gd = this.GraphData.Data[this.GraphData.Data.Count - 1];
                        }
                        else
                        {
                            gd = this.GraphData.Data[this.GraphData.Data.Count - 2];
                        }
                        break;
                    // Any other periodicity takes the last bar.
                    default:
                        gd = this.GraphData.Data[this.GraphData.Data.Count - 1];
                        break;
                }
                // Stores the bar object itself, so later in-place edits to that bar show up in the
                // dictionary.
                Constants.dicChartPivotData[gk] = gd;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseMessage(this, "[PivotValue]" + ex.Message);
            }
        }

        /// <summary>
        /// For scrip codes "11" and "16", when tick calc or mega page is enabled, reworks bars
        /// around the session bounds; all other input is returned as given. Items are edited in
        /// place, so the caller's item objects change even when a new list is returned.
        /// </summary>
        private List<GraphDataItem> CalculateIntraday(List<GraphDataItem> gData)
        {
            try
            {
                // An empty list is returned as the same instance.
                if (gData.Count == 0) return gData;
                if (this.GraphKey.ScripCode == "11" || this.GraphKey.ScripCode == "16")
                {
                    List<GraphDataItem> chartDataList = new List<GraphDataItem>();
                    // Dates whose first in-session bar has already been adjusted, so each date is
                    // adjusted only once.
                    List<int> nodeps = new List<int>();
                    // Holds at most one bar, keyed by its date, into which later closes are
                    // carried.
                    Dictionary<int, GraphDataItem> gMegaPage = new Dictionary<int, GraphDataItem>();
                    if (GeneralLogic.Reference.IsTickCalcAvail() || GeneralLogic.Reference.IsMegaPage())
                    {
                        for (int i = 0; i < gData.Count; i++)
                        {
                            // Session bounds here use the false flag, unlike the session filters
                            // in CalculateIntervalData.
                            int ptime = KeyHandler.GetSessionStart(this.GraphKey.ScripCode, gData[i].Date.ToString(), false),
                                nptime = KeyHandler.GetSessionEnd(this.GraphKey.ScripCode, gData[i].Date.ToString(), false);
                            // Applies to the first bar at or after session start on a date not yet
                            // seen, when a bar exists before it. Its open becomes the previous
                            // close, and high and low widen to include that close. Example:
                            // previous close 105 with high 104 and low 100 gives open 105, high
                            // 105, low 100.
                            if (gData[i].TimeInSec >= ptime && GeneralLogic.Reference.IsTickCalcAvail() && !nodeps.Contains(gData[i].Date) && i - 1 >= 0)
                            {
                                GraphDataItem gp = gData[i - 1];
                                GraphDataItem current = gData[i];
                                current.OPrice = gp.CPrice;
                                if (gp.CPrice > current.HPrice)
                                    current.HPrice = gp.CPrice;
                                if (gp.CPrice < current.LPrice)
                                    current.LPrice = gp.CPrice;
                                chartDataList.Add(current);
                                nodeps.Add(gData[i].Date);
                                continue;
                            }
                            // After the session end, or while a bar is already held, the bar
                            // before the current one is held once and receives later closes.
                            if ((gData[i].TimeInSec > nptime || gMegaPage.Count == 1) && GeneralLogic.Reference.IsMegaPage() && i - 1 >= 0)
                            {
                                int previousKey = gData[i - 1].Date;
                                if (gMegaPage.Count == 0)
                                {
                                    if (!gMegaPage.ContainsKey(previousKey))
                                    {
                                        gMegaPage.Add(previousKey, gData[i - 1]);
                                    }
                                }
                                // Folding happens when this is the last item or when the next
                                // item's date is not held.
                                if (i + 1 > gData.Count - 1 || !gMegaPage.ContainsKey(gData[i + 1].Date))
                                {
                                    if (gMegaPage.ContainsKey(previousKey))
                                    {
                                        // Before the list end, the held bar takes this close, its
                                        // high and low widen to fit, and the hold is released.
                                        if (i + 1 < gData.Count - 1)
                                        {
                                            if (!gMegaPage.ContainsKey(gData[i + 1].Date))
                                            {
                                                gMegaPage[previousKey].CPrice = gData[i].CPrice;
                                                if (gMegaPage[previousKey].CPrice > gMegaPage[previousKey].HPrice)
                                                    gMegaPage[previousKey].HPrice = gData[i].CPrice;
                                                if (gMegaPage[previousKey].CPrice < gMegaPage[previousKey].LPrice)
                                                    gMegaPage[previousKey].LPrice = gData[i].CPrice;
                                                gMegaPage.Clear();
                                            }
                                        }
                                    }
                                    // At the last item, the held bar takes the final close; if
                                    // nothing is held, the dictionary is cleared.
                                    if (i + 1 > gData.Count - 1)
                                    {
                                        if (gMegaPage.ContainsKey(previousKey))
                                        {
                                            gMegaPage[previousKey].CPrice = gData[i].CPrice;
                                            if (gMegaPage[previousKey].CPrice > gMegaPage[previousKey].HPrice)
                                                gMegaPage[previousKey].HPrice = gData[i].CPrice;
                                            if (gMegaPage[previousKey].CPrice < gMegaPage[previousKey].LPrice)
                                                gMegaPage[previousKey].LPrice = gData[i].CPrice;
                                        }
                                        else
                                        {
                                            gMegaPage.Clear();
                                        }
                                    }
                                }
                                // The current bar is still added; only the held bar, already in
                                // the output, is changed.
                                chartDataList.Add(gData[i]);
                                continue;
                            }
                            chartDataList.Add(gData[i]);
                        }
                    }
                    else
                    {
                        // With neither flag on, the input is used unchanged.
                        chartDataList = gData;
                    }
                    // ToList returns a new list holding the same item objects.
                    return chartDataList.ToList();
                }
                else
                {
                    return gData;
                }
            }
            catch (Exception ex)
            {
                // On failure the input list is returned, possibly with some items already changed.
                GeneralEvents.Reference.RaiseMessage(this, "[CalculateIntraday]" + ex.Message);
            }
            return gData;
        }

        /// <summary>
        /// Entry point for a live tick, where gd is the intraday item and gp the daily one. At base
        /// periodicity the tick is appended directly; otherwise it is logged and passed to
        /// CalculateIntradayInMinuteFromRangeOrMinute.
        /// </summary>
        internal void CalculateIntradayInMinute(GraphDataItem gd, GraphDataItem gp)
        {
            try
            {
                // Without intraday data, ticks at or before the open time are ignored.
                if (!GeneralLogic.Reference.IsDataForIntraday())
                {
                    if (gd.TimeInSec <= KeyHandler.GetOpenTime(this.GraphKey.ScripCode)) return;
                }
                if (this.GraphKey.Periodicity == this.BaseKey.Periodicity)
                {
                    if (this.GraphKey.DataType == Constants.GraphDataType.Daily)
                    {
                        // A daily bar is added only for a date not already present, and its
                        // quantity becomes the baseline for later volume deltas.
                        if (this.GraphData.Data.Count(d => d.Date == gp.Date) == 0)
                        {
                            this.GraphData.Data.Add(gp);
                            this.lastQuantity = gp.Quantity;
                            this.OnDataAdded();
                        }
                    }
                    else
                    {
                        // Unless tick calc is on, ticks after the close time are dropped.
                        if (!GeneralLogic.Reference.IsTickCalsIntraday())
                        {
                            if (gd.TimeInSec > KeyHandler.GetCloseTime(this.GraphKey.ScripCode)) return;
                        }
                        this.GraphData.Data.Add(gd);
                        if (Constants.IsDataLogEnabled)
                        {
                            GeneralEvents.Reference.RaiseDataLog(this, string.Concat(new string[] { "[Tick Added] Market: ", this.GraphKey.Exchange, " Scrip: ", this.GraphKey.ScripCode, " Close: ", gd.CPrice.ToString() }));
                        }
                        this.OnDataAdded();
                    }
                }
                else
                {
                    if (Constants.IsDataLogEnabled)
                    {
                        GeneralEvents.Reference.RaiseDataLog(this, string.Concat(new string[] { "[Tick Merged] Market: ", this.GraphKey.Exchange, " Scrip: ", this.GraphKey.ScripCode, " Close: ", gd.CPrice.ToString() }));
                    }
                    this.CalculateIntradayInMinuteFromRangeOrMinute(gd, gp);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseMessage(this, "[CalculateIntradayInMinute Buffer]" + ex.Message);
            }
        }
        /// <summary>
        /// Merges a live tick into existing bars. At base periodicity it replaces the matching bar;
        /// at a longer periodicity it folds the tick into the current interval or period bar, or
        /// starts a new one. After a new bar it raises OnDataAdded and returns; otherwise it raises
        /// OnDataUpdated when data exists.
        /// </summary>
        internal void CalculateIntradayInMinuteFromRangeOrMinute(GraphDataItem gd, GraphDataItem gp)
        {
            GraphDataItem gr = null;
            try
            {
                if (this.GraphKey.Periodicity == this.BaseKey.Periodicity)
                {
                    switch (this.GraphKey.DataType)
                    {
                        case Constants.GraphDataType.Daily:
                            // The bar for gp's date is removed and gp appended, so the replacement
                            // moves to the end of the list; if no such bar exists, gp is added as
                            // a new bar.
                            gr = this.GraphData.Data.Find(d => d.Date == gp.Date);
                            if (gr == null)
                            {
                                this.GraphData.Data.Add(gp);
                                this.OnDataAdded();
                                return;
                            }
                            this.GraphData.Data.Remove(gr);
                            if (this.GraphData.Data.Count(d => d.Date == gp.Date) == 0)
                            {
                                this.GraphData.Data.Add(gp);
                            }
                            break;
                        case Constants.GraphDataType.IntraDay:
                            // Intraday bars are matched on ITime alone and pivot bars on date and
                            // ITime, since pivot series span several days. A tick with no match is
                            // not added, and a replacement moves to the end of the list.
                            gr = this.GraphData.Data.Find(d => d.ITime == gd.ITime);
                            if (gr != null)
                            {
                                this.GraphData.Data.Remove(gr);
                                this.GraphData.Data.Add(gd);
                            }
                            break;
                        case Constants.GraphDataType.IntradayPivot:
                            gr = this.GraphData.Data.Find(d => d.Date == gd.Date && d.ITime == gd.ITime);
                            if (gr != null)
                            {
                                this.GraphData.Data.Remove(gr);
                                this.GraphData.Data.Add(gd);
                            }
                            break;
                    }
                }
                else
                {
                    switch (this.GraphKey.DataType)
                    {
                        case Constants.GraphDataType.IntraDay:
                        case Constants.GraphDataType.IntradayPivot:
                            // Live interval aggregation waits until Update has set
                            // IsInterValCalculated; until then ticks only lead to the update
                            // event.
                            if (this.IsInterValCalculated)
                            {
                                // Locks the data list itself while the last bar is read and
                                // changed or a new bar is appended.
                                lock (this.GraphData.Data)
                                {
                                    // A tick before the current bucket end belongs to the last
                                    // bar: high and low widen, close, average and time move to the
                                    // tick, and the traded value is recomputed as quantity times
                                    // average price. Example: with bucket end 33600, a tick at
                                    // 33550 updates the last bar, which keeps time 33599.
                                    if (gd.TimeInSec < this.LastDuration)
                                    {
                                        if (this.GraphData.Data.Count == 0)
                                        {
                                            return;
                                        }
                                        GraphDataItem grdi = this.GraphData.Data.Last();
                                        grdi.HPrice = Math.Max(gd.HPrice, grdi.HPrice);
                                        grdi.LPrice = Math.Min(gd.LPrice, grdi.LPrice);
                                        grdi.CPrice = gd.CPrice;
                                        grdi.TimeInSec = this.LastDuration - 1;
                                        grdi.Quantity = gd.Quantity;
                                        grdi.ITime = gd.ITime;
                                        grdi.Quantity = grdi.Quantity + gd.Quantity;
                                        grdi.AvgPrice = gd.AvgPrice;
                                        grdi.TrdValue = decimal.Parse(grdi.Quantity.ToString()) * decimal.Parse(grdi.AvgPrice.ToString());
                                        grdi.PIG = true;
                                    }
                                    else
                                    {
                                        // A gap of more than one period past the bucket end resets
                                        // LastDuration, so a freshly aligned bucket starts below
                                        // instead of stepping one period. Example: with a 5-minute
                                        // key and bucket end 33600, a tick at 34000 has a gap of
                                        // 400, which is more than 300.
                                        if (gd.TimeInSec - this.LastDuration > Convert.ToInt32(this.GraphKey.Periodicity) * 60)
                                        {
                                            this.LastDuration = 0;
                                        }
                                        // Otherwise the bucket advances by exactly one period and
                                        // a copy of the tick opens the new bar. Example: bucket
                                        // end 33600, 5 minutes, tick at 33650 gives a new end of
                                        // 33900 and a bar stamped 33899.
                                        if (this.LastDuration > 0)
                                        {
                                            this.LastDuration = this.LastDuration + Convert.ToInt32(this.GraphKey.Periodicity) * 60;
                                            GraphDataItem added = new GraphDataItem(gd);
                                            added.TimeInSec = this.LastDuration - 1;
                                            this.GraphData.Data.Add(added);
                                            this.OnDataAdded();
                                            return;
                                        }
                                        // Starts the first bucket as aligned by SetLastDuration;
                                        // if the tick's date is not the trading date, or minutes
                                        // is not positive, LastDuration keeps its current value.
                                        int minutes = Convert.ToInt32(this.GraphKey.Periodicity);
                                        GraphDataItem first = new GraphDataItem(gd);
                                        if (minutes > 0)
                                        {
                                            this.SetLastDuration(minutes, first);
                                        }
                                        first.TimeInSec = this.LastDuration - 1;
                                        this.GraphData.Data.Add(first);
                                        this.OnDataAdded();
                                        return;
                                    }
                                }
                            }
                            break;
                        case Constants.GraphDataType.Daily:
                            {
                                // Period merging needs an existing bar to compare against, so a
                                // tick on an empty list is ignored.
                                if (this.GraphData.Data.Count == 0)
                                {
                                    return;
                                }
                                // gp.Quantity is cumulative, so only the growth since the last
                                // tick is added. Example: a baseline of 1000 and a tick quantity
                                // of 1250 add 250 to the period bar.
                                long lastQ = gp.Quantity - this.lastQuantity;
                                this.lastQuantity = gp.Quantity;
                                switch (this.GraphKey.Periodicity)
                                {
                                    case "53"://Annually
                                        // Annual bars are matched on the first four date digits
                                        // and monthly bars on the first six.
                                        gr = this.GraphData.Data.Find(d => d.Date.ToString().Substring(0, 4) == gp.Date.ToString().Substring(0, 4));
                                        if (!this.MergePeriod(gr, gp, lastQ)) return;
                                        break;
                                    case "44"://Monthly
                                        gr = this.GraphData.Data.Find(d => d.Date.ToString().Substring(0, 6) == gp.Date.ToString().Substring(0, 6));
                                        if (!this.MergePeriod(gr, gp, lastQ)) return;
                                        break;
                                    case "50"://Six Monthly
                                        // The half-year is chosen from the exchange clock's month;
                                        // each bar's year-month is compared with the tick's year
                                        // plus "07" or "01".
                                        if (Constants.ExchangeTime.Month > 6)
                                        {
                                            gr = this.GraphData.Data.Find(d => Convert.ToInt32(d.Date.ToString().Substring(0, 6)) >= Convert.ToInt32(gp.Date.ToString().Substring(0, 4) + "07") && Convert.ToInt32(gp.Date.ToString().Substring(0, 6)) <= Convert.ToInt32(gp.Date.ToString().Substring(0, 4) + "12"));
                                        }
                                        else
                                        {
                                            gr = this.GraphData.Data.Find(d => Convert.ToInt32(d.Date.ToString().Substring(0, 6)) >= Convert.ToInt32(gp.Date.ToString().Substring(0, 4) + "01") && Convert.ToInt32(gp.Date.ToString().Substring(0, 6)) <= Convert.ToInt32(gp.Date.ToString().Substring(0, 4) + "06"));
                                        }
                                        if (!this.MergePeriod(gr, gp, lastQ)) return;
                                        break;
                                    case "47"://Quaterly
                                        // Quarter bounds come from the exchange month. Month 8
                                        // gives (8-1)/3*3+1 = 7 and ((8-1)/3+1)*3 = 9, so the
                                        // range is months 07 to 09 of the tick's year.
                                        gr = this.GraphData.Data.Find(d => Convert.ToInt32(d.Date.ToString().Substring(0, 6)) >= Convert.ToInt32(gp.Date.ToString().Substring(0, 4) + ((Constants.ExchangeTime.Month - 1) / 3 * 3 + 1).ToString("00")) && Convert.ToInt32(gp.Date.ToString().Substring(0, 6)) <= Convert.ToInt32(gp.Date.ToString().Substring(0, 4) + (((Constants.ExchangeTime.Month - 1) / 3 + 1) * 3).ToString("00")));
                                        if (!this.MergePeriod(gr, gp, lastQ)) return;
                                        break;
                                    // The week runs from Monday up to, but not including, the next
                                    // Monday, counted from the exchange date. Example: on a
                                    // Wednesday DayOfWeek is 3, so the start is two days back and
                                    // the end five days ahead. On Sundays, Saturday's day number
                                    // is used instead of zero.
                                    case "41"://Weekly
                                        int weekStart;
                                        int weekEnd;
                                        if (Constants.ExchangeTime.DayOfWeek == DayOfWeek.Sunday)
                                        {
                                            weekStart = Convert.ToInt32(Constants.ExchangeTime.AddDays(-Convert.ToInt32(Constants.ExchangeTime.AddDays(-1).DayOfWeek) + 1).Date.ToString(Constants.DateFormat));
                                            weekEnd = Convert.ToInt32(Constants.ExchangeTime.AddDays(8 - Convert.ToInt32(Constants.ExchangeTime.AddDays(-1).DayOfWeek)).Date.ToString(Constants.DateFormat));
                                        }
                                        else
                                        {
                                            weekStart = Convert.ToInt32(Constants.ExchangeTime.AddDays(-Convert.ToInt32(Constants.ExchangeTime.DayOfWeek) + 1).Date.ToString(Constants.DateFormat));
                                            weekEnd = Convert.ToInt32(Constants.ExchangeTime.AddDays(8 - Convert.ToInt32(Constants.ExchangeTime.DayOfWeek)).Date.ToString(Constants.DateFormat));
                                        }
                                        gr = this.GraphData.Data.Find(d => d.Date >= weekStart && d.Date < weekEnd);
                                        if (!this.MergePeriod(gr, gp, lastQ)) return;
                                        break;
                                    default:
                                        // Any other periodicity behaves like daily data at base
                                        // periodicity: the bar with gp's date is replaced, or gp
                                        // is appended.
                                        gr = this.GraphData.Data.Find(d => d.Date == gp.Date);
                                        if (gr == null)
                                        {
                                            this.GraphData.Data.Add(gp);
                                            this.OnDataAdded();
                                            return;
                                        }
                                        this.GraphData.Data.Remove(gr);
                                        if (this.GraphData.Data.Count(d => d.Date == gp.Date) == 0)
                                        {
                                            this.GraphData.Data.Add(gp);
                                        }
                                        break;
                                }
                            }
                            break;
                    }
                }
                // Reached after an in-place change or a replacement; new bars have already
                // returned after OnDataAdded.
                if (this.GraphData.Data.Count > 0)
                {
                    this.OnDataUpdated();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseMessage(this, "[CalculateIntradayInMinute Buffer]" + ex.Message);
            }
        }

        /// <summary>
        /// Returns false after appending the tick as a new bar, so the caller returns without
        /// raising OnDataUpdated. Otherwise the period bar keeps its open, takes the tick's close,
        /// average and date, widens high and low, and adds the quantity delta.
        /// </summary>
        private bool MergePeriod(GraphDataItem period, GraphDataItem tick, long lastQ)
        {
            if (period == null)
            {
                this.GraphData.Data.Add(tick);
                this.OnDataAdded();
                return false;
            }
            period.CPrice = tick.CPrice;
            period.HPrice = Math.Max(tick.HPrice, period.HPrice);
            period.LPrice = Math.Min(tick.LPrice, period.LPrice);
            period.AvgPrice = tick.AvgPrice;
            period.Date = tick.Date;
            period.Quantity = period.Quantity + lastQ;
            return true;
        }

        /// <summary>
        /// Sets LastDuration to the end of the interval that contains gStart, only for bars on the
        /// current trading date and a positive ch. Without the regular flag, intervals count from
        /// the whole hour of the open time. Example: open time 33300 gives hour base 32400; a bar
        /// at 33420 with ch 5 has offset 1020 % 300 = 120, so LastDuration = 33420 - 120 + 300 =
        /// 33600.
        /// </summary>
        private void SetLastDuration(int ch, GraphDataItem gStart)
        {
            if (gStart.Date == KeyHandler.GetTradingDate(this.GraphKey.ScripCode))
            {
                if (ch <= 0) return;
                int recoverLastDuration = 0;
                if (GeneralLogic.Reference.IsKeepRegularLastDuration())
                {
                    // The open time is reduced modulo the interval before the subtraction.
                    // Example: open 33300 with ch 5 gives 33300 % 300 = 0, so a bar at 33420 has
                    // offset 120.
                    recoverLastDuration = (gStart.TimeInSec - KeyHandler.GetOpenTime(this.GraphKey.ScripCode) % (ch * 60)) % (ch * 60);
                }
                else
                {
                    int r;
                    int f = Math.DivRem(KeyHandler.GetOpenTime(this.GraphKey.ScripCode), 3600, out r);
                    recoverLastDuration = (gStart.TimeInSec - f * 3600) % (ch * 60);
                }
                this.LastDuration = gStart.TimeInSec - recoverLastDuration + ch * 60;
            }
        }
        /// <summary>
        /// Sets Progress before raising OnDataProgress, so handlers read the new status.
        /// </summary>
        internal void JoinQueuingCalculation(string status)
        {
            this.Progress = status;
            this.OnDataFilling(status);
        }
        /// <summary>
        /// Add and remove each lock the Expressions list.
        /// </summary>
        internal void RemoveExpression(object obj)
        {
            lock (Expressions)
            {
                Expressions.Remove(obj);
            }
        }
        internal void AddExpression(object obj)
        {
            lock (Expressions)
            {
                Expressions.Add(obj);
            }
        }
        /// <summary>
        /// Replaces GraphData.Data with cached bars at this key's periodicity, built from the
        /// latest part of gData. A null gData, no latest data or an empty cache leave the current
        /// bars untouched. For intraday kinds IsInterValCalculated is set even when the cache is
        /// empty, which opens live aggregation.
        /// </summary>
        internal void Update(GraphData gData)
        {
            try
            {
                List<GraphDataItem> cached = null;
                if (gData == null)
                {
                    return;
                }
                // Locks the buffer instance while the list is swapped; the live aggregation path
                // locks the list instead.
                lock (this)
                {
                    GraphData gd = GeneralLogic.GetLatests(gData);
                    if (gd == null)
                    {
                        return;
                    }
                    switch (this.GraphKey.DataType)
                    {
                        case Constants.GraphDataType.Daily:
                            cached = CommonLogic.GetCachedFtickFeedWithOHLC(this.GraphKey, gd);
                            if (cached != null)
                            {
                                if (cached.Count != 0)
                                {
                                    // Clear followed by AddRange keeps the same list object, so
                                    // references to GraphData.Data held elsewhere see the new
                                    // bars.
                                    this.GraphData.Data.Clear();
                                    GC.Collect(this.GraphData.Data.Count);
                                    this.GraphData.Data.AddRange(cached);
                                    // For daily data, LastDuration takes the last bar's date value
                                    // rather than a time.
                                    this.LastDuration = cached.Last().Date;
                                }
                            }
                            break;
                        case Constants.GraphDataType.IntraDay:
                        case Constants.GraphDataType.IntradayPivot:
                            cached = CommonLogic.Reference.GetCachedHistoryDataForIntraday(this.GraphKey, gd);
                            if (cached != null)
                            {
                                if (cached.Count != 0)
                                {
                                    this.GraphData.Data.Clear();
                                    GC.Collect(this.GraphData.Data.Count);
                                    this.GraphData.Data.AddRange(cached);
                                    int minutes = Convert.ToInt32(this.GraphKey.Periodicity);
                                    // The last cached bar fixes the bucket end that live ticks are
                                    // compared against.
                                    this.SetLastDuration(minutes, cached.Last());
                                }
                            }
                            this.IsInterValCalculated = true;
                            break;
                        // Live and simulation keys are not rebuilt here.
                        case Constants.GraphDataType.Live:
                            break;
                        case Constants.GraphDataType.Simulation:
                            break;
                    }
                }
            }
            catch (UnauthorizedAccessException ex)
            {
                GeneralEvents.Reference.RaiseMessage(this, "[CalculateIntradayInMinute Buffer]" + ex.Message);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseMessage(this, "[CalculateIntradayInMinute Buffer]" + ex.Message);
            }
        }
        /// <summary>
        /// Raises OnNoDataProgress with status "1" on the list shared by all buffers.
        /// </summary>
        internal void OnNoDataFilling()
        {
            if (onNoDataProgress != null)
            {
                onNoDataProgress(this, "1");
            }
        }
        /// <summary>
        /// Selects derived corporate actions for BaseKey's scrip and market.
        /// </summary>
        private bool IsPivotBaseAction(CorporateActionDerived e)
        {
            return e.ScripCode == this.BaseKey.ScripCode && e.Market == this.BaseKey.Exchange;
        }
        private bool IsBaseAction(CorporateActionDerived ea)
        {
            return ea.ScripCode == this.BaseKey.ScripCode && ea.Market == this.BaseKey.Exchange;
        }
        /// <summary>
        /// Session bounds are looked up per bar date, so each bar is tested against its own day's
        /// session.
        /// </summary>
        private bool IsBeforeSessionEnd(GraphDataItem ta)
        {
            return ta.TimeInSec <= KeyHandler.GetSessionEnd(this.GraphKey.ScripCode, ta.Date.ToString(), true);
        }
        private bool IsWithinSession(GraphDataItem ta)
        {
            if (ta.TimeInSec >= KeyHandler.GetSessionStart(this.GraphKey.ScripCode, ta.Date.ToString(), true))
            {
                return ta.TimeInSec <= KeyHandler.GetSessionEnd(this.GraphKey.ScripCode, ta.Date.ToString(), true);
            }
            return false;
        }
        private bool IsAfterSessionStart(GraphDataItem ta)
        {
            return ta.TimeInSec >= KeyHandler.GetSessionStart(this.GraphKey.ScripCode, ta.Date.ToString(), true);
        }
        /// <summary>
        /// Matches on scrip, exchange and periodicity only, so an entry stored under a different
        /// key object for the same instrument and interval is found.
        /// </summary>
        private bool IsSamePivotKey(GraphKey e)
        {
            if (e.ScripCode == this.GraphKey.ScripCode)
            {
                if (e.Exchange == this.GraphKey.Exchange)
                {
                    return e.Periodicity == this.GraphKey.Periodicity;
                }
            }
            return false;
        }
        /// <summary>
        /// Same test as IsSamePivotKey, used for the longer periodicities.
        /// </summary>
        private bool IsSameIntervalKey(GraphKey e)
        {
            if (e.ScripCode == this.GraphKey.ScripCode)
            {
                if (e.Exchange == this.GraphKey.Exchange)
                {
                    return e.Periodicity == this.GraphKey.Periodicity;
                }
            }
            return false;
        }
    }
}
