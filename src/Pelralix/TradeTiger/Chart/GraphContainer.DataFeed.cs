/*
 * Feeds live and historical price items into a chart control and into its compare studies.
 * AddDataToGraph handles a newly added item and UpdateDataToGraph a changed one. Each refreshes
 * the graph buffer, rebuilds the combined item list through LoadMoreData, and then either requests
 * a full repaint with a min/max recompute or asks GetIntersectedRectangle for a narrower axis or
 * scrollbar region. Compare studies live in graphInstContainer under ids containing
 * COMPARE_STUDY_ID and are fed by the *ToStudy methods, matched on symbol and segment. The margin
 * helpers set the axis right margin before rebuilding the list. Errors are reported through
 * GeneralEvents instead of being thrown.
 */
namespace Pelralix.TradeTiger.Chart
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using Pelralix.TradeTiger.Indicators;
    using Pelralix.TradeTiger.Global;
    using System.Linq;
    using Pelralix.TradeTiger.Data;
    using System.Windows.Forms;
    using System.ComponentModel;
    using Pelralix.TradeTiger.Ignite;
    using static Global.Constants;
    using Constants = Pelralix.TradeTiger.Global.Constants;
    using System.Data;
    using System.Dynamic;
    using GraphKey = Pelralix.TradeTiger.Global.GraphKey;

    public partial class GraphContainer : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Pushes an item into every compare study whose key has both the given symbol and the
        /// given segment, then flags shouldComputeMinMaxDateRef so the next paint recomputes
        /// ranges. Refresh and Invalidate run even when no study matched.
        /// </summary>
        private void AddDataToStudy(GraphDataItem oGraphDataItem, string segment, string symbol)
        {
            try
            {
                // Matching is by substring, so any designer whose id contains the compare id is
                // selected, not only an exact match.
                var lstCompareStudyList = graphInstContainer.Values.Where(currentGraphDesigner => currentGraphDesigner.Id.Contains(Constants.COMPARE_STUDY_ID)).ToList();
                if (lstCompareStudyList != null)
                {
                    if (lstCompareStudyList.Count() > 0)
                    {
                        foreach (GraphDesigner currentGraphDesigner in lstCompareStudyList)
                        {
                            if (currentGraphDesigner.GraphAttribute != null)
                            {
                                CompareChart currentWfCompareStudy = currentGraphDesigner.GraphAttribute as CompareChart;
                                if (currentWfCompareStudy != null)
                                {
                                    // Symbol and segment must both match. A study on the same
                                    // symbol but another segment is left untouched.
                                    if (currentWfCompareStudy.GraphKey.Symbol == symbol)
                                    {
                                        if (currentWfCompareStudy.GraphKey.Segment == segment)
                                        {
                                            currentWfCompareStudy.AddAndUpdateData(oGraphDataItem);
                                            this.shouldComputeMinMaxDateRef = true;
                                        }
                                    }

                                }
                            }
                        }
                    }
                }

                // Refresh repaints at once and Invalidate queues a further paint, so the control
                // is redrawn after every call that does not throw.
                Refresh();
                Invalidate();


            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvents(this, "AddDataToStudy " + ex.ToString());
            }
        }

        /// <summary>
        /// Same selection as AddDataToStudy, but calls the study's UdpateData instead of
        /// AddAndUpdateData. Unlike AddDataToStudy it does not repaint, so drawing is left to later
        /// paints.
        /// </summary>
        private void UpdateDataToStudy(GraphDataItem oGraphDataItem, string segment, string symbol)
        {
            try
            {
                var lstCompareStudyList = graphInstContainer.Values.Where(currentGraphDesigner => currentGraphDesigner.Id.Contains(Constants.COMPARE_STUDY_ID)).ToList();
                if (lstCompareStudyList != null)
                {
                    if (lstCompareStudyList.Count() > 0)
                    {
                        foreach (GraphDesigner currentGraphDesigner in lstCompareStudyList)
                        {
                            if (currentGraphDesigner.GraphAttribute != null)
                            {
                                CompareChart currentWfCompareStudy = currentGraphDesigner.GraphAttribute as CompareChart;
                                if (currentWfCompareStudy != null)
                                {
                                    if (currentWfCompareStudy.GraphKey.Symbol == symbol)
                                    {
                                        if (currentWfCompareStudy.GraphKey.Segment == segment)
                                        {
                                            currentWfCompareStudy.UdpateData(oGraphDataItem);
                                            this.shouldComputeMinMaxDateRef = true;
                                        }
                                    }

                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvents(this, "UpdateDataToStudy " + ex.ToString());
            }

        }

        /// <summary>
        /// A null key removes every compare study and logs the event. Otherwise, for each compare
        /// study, builds two keys carrying that study's symbol and segment: one from this
        /// container's key, one from the passed key. It then requests history for the second and
        /// fetches the chart buffer for the first.
        /// </summary>
        private void RemoveDataToStudy(GraphKey objGraphKey)
        {
            try
            {
                var lstCompareStudyList = graphInstContainer.Values.Where(currentGraphDesigner => currentGraphDesigner.Id.Contains(Constants.COMPARE_STUDY_ID)).ToList();

                if (objGraphKey == null)
                {

                    // The list is a ToList snapshot, so changes RemoveStudy makes to
                    // graphInstContainer do not disturb this loop.
                    foreach (GraphDesigner currentGraphDesigner in lstCompareStudyList)
                    {
                        RemoveStudy(currentGraphDesigner.Id);
                    }
                    GeneralEvents.Reference.RaiseInformationalEvents(this, "RemoveDataToStudy");
                    return;
                }
                else
                {
                    foreach (GraphDesigner currentGraphDesigner in lstCompareStudyList)
                    {
                        if (currentGraphDesigner.GraphAttribute != null)
                        {
                            CompareChart currentWfCompareStudy = currentGraphDesigner.GraphAttribute as CompareChart;
                            if (currentWfCompareStudy != null)
                            {
                                // A new key object is built from the string form of this
                                // container's key before its symbol and segment are overwritten,
                                // so this.GraphKey itself is not modified.
                                GraphKey newGraphKey = new GraphKey(this.GraphKey.ToString());

                                newGraphKey.Symbol = currentWfCompareStudy.GraphKey.Symbol;
                                newGraphKey.Segment = currentWfCompareStudy.GraphKey.Segment;

                                // The passed key is copied the same way, so the caller's key keeps
                                // its own symbol and segment.
                                GraphKey newCompareGraphKey = new GraphKey(objGraphKey.ToString());
                                newCompareGraphKey.Symbol = currentWfCompareStudy.GraphKey.Symbol;
                                newCompareGraphKey.Segment = currentWfCompareStudy.GraphKey.Segment;

                                DataInterface.Reference.RequestHistoryAsync(this, newCompareGraphKey, false, null);
                                ChartBuffer mChartBuffer = DataInterface.Reference.GetChartBuffer(this, newGraphKey);
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvents(this, "removedata " + ex.ToString());
            }
        }

        /// <summary>
        /// This method gets called when new update is added as this needs special treatment uses GraphContainer Load Daata method
        /// </summary>
        /// <param name="oGraphDataItem"></param>
        public void AddDataToGraph(GraphDataItem oGraphDataItem)
        {
            try
            {
                // Set only when the price range check below forces a full repaint; it then
                // suppresses the narrower region refresh at the end of the realtime branch.
                bool isNeedToCalculateAllIndicator = false;
                // For DATABUFFER and SELECTEDDATE keys, items with zero volume or a DateTime
                // string starting with "19" are dropped before any state changes. A DateTime
                // shorter than two characters makes Substring throw, which the catch below logs.
                if (GraphKey.GraphDataType == Constants.GraphDataType.DATABUFFER || GraphKey.GraphDataType == Constants.GraphDataType.SELECTEDDATE)
                {
                    if (oGraphDataItem.Volume == 0 || oGraphDataItem.DateTime.Substring(0, 2) == "19")
                        return;

                }
                // With no chart, the incoming item is ignored after the filter above.
                if (chart != null)
                {
                    if (Constants.IsDataLogEnabled) GeneralEvents.Reference.RaiseInformationalEvents(this, "Add Data In Graph Container : "
                        + GraphKey.Symbol + "||" + GraphKey.Segment + "||LTP:" + oGraphDataItem.Price);
                    // The price bar designer is handed the whole GraphBuffer item list and
                    // recalculated. For compare studies, a BUFFERSCROLLED key makes DataInterface
                    // save data for this container's segment and symbol.
                    foreach (GraphDesigner currentGraphDesigner in graphInstContainer.Values)
                    {
                        if (currentGraphDesigner.Id.Equals(Constants.STUDY_PRICEBAR_CHART))
                        {
                            if (currentGraphDesigner.GraphAttribute is Indicators.IStudy)
                            {
                                Indicators.IStudy priceStudy = (Indicators.IStudy)currentGraphDesigner.GraphAttribute;
                                priceStudy.AddAndUpdateData(chart.GraphBuffer.Items);
                                bool retVal = priceStudy.GetStudyCalculationStatus();
                                priceStudy.CalculateIndicator();
                                Invalidate();
                            }
                        }
                        if (currentGraphDesigner.Id.Contains(Constants.COMPARE_STUDY_ID))
                        {
                            if (currentGraphDesigner.GraphAttribute is Indicators.IStudy)
                            {
                                if (GraphKey.GraphDataType == Constants.GraphDataType.BUFFERSCROLLED)
                                {
                                    DataInterface.SaveData(true, GraphKey.Segment, GraphKey.Symbol);
                                }
                            }
                        }
                    }

                    // Called with false here and with true in UpdateDataToGraph.
                    UpdateGraphBuffer(false);
                    // The realtime handling runs only when GraphIndex is the last index of the
                    // freshly rebuilt list. For example, with 500 items it must be 499.
                    // LoadMoreData rebuilds the list on every call.
                    if (graphData.GraphIndex == LoadMoreData().Count - 1)
                    {
                        if (chart.XAxisMode == WinFormChartConstant.XAxisMode.REALTIME)
                        {
                            // Forces a min/max recompute when the stored yMin is below the item's
                            // low, when yMax is above its high, or when both are zero. For
                            // example, yMin 100 against a low of 102 is true, so the full repaint
                            // path is taken.
                            if (graphInstContainer[GetGraphDesigner(Constants.STUDY_PRICEBAR_CHART).Id].yMin < oGraphDataItem.Low ||
                                 graphInstContainer[GetGraphDesigner(Constants.STUDY_PRICEBAR_CHART).Id].yMax > oGraphDataItem.High
                                 || (graphInstContainer[GetGraphDesigner(Constants.STUDY_PRICEBAR_CHART).Id].yMin == 0 && graphInstContainer[GetGraphDesigner(Constants.STUDY_PRICEBAR_CHART).Id].yMax == 0))
                            {
                                shouldComputeMinMaxDateRef = true;
                                Invalidate();
                                isNeedToCalculateAllIndicator = true;
                            }
                            else
                            {
                                IsStudyYMinYMaxChnaged = false;
                                shouldComputeMinMaxDateRef = false;
                                if (IsStudyYMinYMaxChnaged)
                                {
                                    Invalidate();
                                    isNeedToCalculateAllIndicator = true;
                                }
                            }
                            // The price label is refreshed whenever the price designer id contains
                            // STUDY_LINE_CHART.
                            if ((GetGraphDesigner(Constants.STUDY_PRICEBAR_CHART).Id == Constants.STUDY_LINE_CHART && GraphKey.IntervalType.Contains(WinFormChartConstant.IntervalType.TICK)) || GetGraphDesigner(Constants.STUDY_PRICEBAR_CHART).Id.Contains(Constants.STUDY_LINE_CHART))
                            {
                                this.UpdatePriceLabel();
                            }

                            auh = false;
                            // When no full repaint was requested, only the animated axis region is
                            // asked for, with one region name for tick charts and another for bar
                            // charts, plus the horizontal scrollbar region.
                            if (isNeedToCalculateAllIndicator == false)
                            {
                                if (GraphKey.IntervalType == WinFormChartConstant.IntervalType.TICK)
                                {
                                    Rectangle rectReal = GetIntersectedRectangle("rAxisGraphAnimate", 0, 0, 0, 0);
                                }
                                else
                                {
                                    Rectangle rectReal = GetIntersectedRectangle("rAxisGraphAnimateBC", 0, 0, 0, 0);
                                }

                                Rectangle rect5 = GetIntersectedRectangle("rAxisscrollbarh", 0, 0, 0, 0);
                            }
                            // Returning here means the trailing scrollbar call below runs only
                            // when the item is not at the right edge or the axis is not in
                            // realtime mode.
                            return;
                        }
                    }

                    Rectangle rect6 = GetIntersectedRectangle("rAxisscrollbarh", 0, 0, 0, 0);
                }
            }
            catch (InvalidOperationException ex)
            {
                // InvalidOperationException is logged with the same text as any other exception.
                GeneralEvents.Reference.RaiseExceptionEvents(this, "AddDataToGraph " + ex.Message + " " + ex.StackTrace);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvents(this, "AddDataToGraph " + ex.Message + " " + ex.StackTrace);
            }
        }

        /// <summary>
        /// This method updates Data of last Instance
        /// </summary>
        /// <param name="oGraphDataItem"></param>
        public void UpdateDataToGraph(GraphDataItem oGraphDataItem)
        {
            try
            {
                // Resolved before the chart null check, so a failure here is logged through the
                // catch even when there is no chart.
                string priceStudyId = GetGraphDesigner(Constants.STUDY_PRICEBAR_CHART).Id;
                if (chart != null)
                {
                    // Nothing is updated until ChartBaseData holds at least one item.
                    if (this.ChartBaseData.Count > 0)
                    {
                        if (Constants.IsDataLogEnabled) GeneralEvents.Reference.RaiseInformationalEvents(this, "Update Data In Graph Container : "
                        + GraphKey.Symbol + "||" + GraphKey.Segment + "||LTP:" + oGraphDataItem.Price);
                        bool shouldRaiseInvalidate = false;
                        int chartBaseDataCountTemp = 0;
                        // For a line chart, the base count is captured before
                        // UpdateGraphBuffer(true) so that a new point can be detected. For
                        // example, 120 before and 121 after sets shouldRaiseInvalidate.
                        if (priceStudyId == Constants.STUDY_LINE_CHART)
                        {
                            chartBaseDataCountTemp = this.ChartBaseData.Count;
                        }
                        this.UpdateGraphBuffer(true);

                        int repSize = this.LoadMoreData().Count;
                        int chartSize = (this.LoadMoreData().Count > 0 ? (graphData.GraphIndex <= ChartBaseData.Count - 1 ? graphData.GraphIndex : this.LoadMoreData().Count) : 0);

                        if (priceStudyId == Constants.STUDY_LINE_CHART)
                        {
                            if (chartBaseDataCountTemp != this.ChartBaseData.Count)
                            {
                                shouldRaiseInvalidate = true;
                            }
                        }

                        // Same range test as in AddDataToGraph, but without the case where both
                        // bounds are zero.
                        if ((graphInstContainer[priceStudyId].yMin < oGraphDataItem.Low ||
                            graphInstContainer[priceStudyId].yMax > oGraphDataItem.High))
                        {
                            shouldComputeMinMaxDateRef = true;
                            Invalidate();
                        }

                        auh = false;

                        // A changed line-chart count repaints the whole control. Otherwise only
                        // the animated bar axis region is requested.
                        if (shouldRaiseInvalidate)
                        {
                            Invalidate();
                        }
                        else
                        {
                            Rectangle rectReal = GetIntersectedRectangle("rAxisGraphAnimateBC", 0, 0, 0, 0);
                        }

                        Rectangle rect6 = GetIntersectedRectangle("rAxisscrollbarh", 0, 0, 0, 0);


                        // When a point was added and ScreenOffset is zero, the label and ranges
                        // are refreshed and the method returns, skipping the last scrollbar
                        // request.
                        if (shouldRaiseInvalidate)
                        {
                            if (graphData.ScreenOffset == 0)
                            {
                                UpdatePriceLabel();
                                shouldComputeMinMaxDateRef = true;
                                Invalidate();
                                return;
                            }
                        }

                        Rectangle rect7 = GetIntersectedRectangle("rAxisscrollbarh", 0, 0, 0, 0);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvents(this, "UpdateDataToGraph " + ex.Message + " " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Rebuilds lstPriceDataFut in place: it clears the list, copies ChartBaseData into it,
        /// then appends lstPriceDataFutBuffer when that holds items. It returns the same list
        /// instance, so references held by callers see every later rebuild. Each call copies
        /// everything again.
        /// </summary>
        internal List<GraphDataItem> LoadMoreData()
        {
            try
            {
                // The lock object is captured once, so Exit in the finally block releases the same
                // object Enter took, even if the field is reassigned meanwhile.
                List<GraphDataItem> localData = lstPriceDataFut;
                bool lockTaken = false;
                try
                {
                    // With the ref flag, the finally block exits only when the lock was actually
                    // acquired. A null list makes Enter throw; the outer catch logs it and the
                    // field is returned as is.
                    System.Threading.Monitor.Enter(localData, ref lockTaken);
                    if (lstPriceDataFut != null)
                    {
                        lstPriceDataFut.Clear();

                    }

                    // When the base data is empty it becomes the initial buffer list itself, not a
                    // copy, so later changes to either list show in both.
                    if (ChartBaseData.Count == 0)
                    {
                        ChartBaseData = lstPriceDataFutInitialBuffer;
                    }

                    lstPriceDataFut.AddRange(ChartBaseData);
                    if (lstPriceDataFutBuffer.Count > 0)
                    {
                        // A BUFFERSCROLLED key appends the buffer directly. Other types append it
                        // after the diagnostic scan below.
                        if (GraphKey.GraphDataType == Constants.GraphDataType.BUFFERSCROLLED)
                        {
                            lstPriceDataFut.AddRange(lstPriceDataFutBuffer);
                        }
                        else
                        {
                            // Counts buffered items whose DateTime equals "19" as a whole string,
                            // and logs the count only when it is above zero.
                            int initialLoadDataCount = lstPriceDataFutBuffer.Where(currentGraphDataItem => currentGraphDataItem.DateTime.Equals("19")).Count();
                            if (initialLoadDataCount > 0)
                            {
                                GeneralEvents.Reference.RaiseInformationalEvents(this, "LoadMoreDataPropInitialCount:" + initialLoadDataCount);
                            }

                            int indexofDateIndexerMovingAverage = lstPriceDataFutBuffer.FindIndex(currentGraphDataItem => currentGraphDataItem.DateTime.Substring(0, 2).Equals("20"));

                            if (lstPriceDataFutBuffer != null)
                            {
                                if (lstPriceDataFutBuffer.Count > 0)
                                {
                                    int indexofOld20 = lstPriceDataFutBuffer.FindIndex(currentGraphDataItem => currentGraphDataItem.DateTime.Substring(0, 2).Equals("20"));
                                    lstPriceDataFut.AddRange(lstPriceDataFutBuffer);
                                }
                            }
                        }
                    }
                }
                finally
                {
                    if (lockTaken)
                        System.Threading.Monitor.Exit(localData);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvents(this, "LoadMoreData " + ex.Message + " " + ex.StackTrace);

            }
            // Returned even after an exception, so callers receive whatever state the list was
            // left in.
            return lstPriceDataFut;
        }

        /// <summary>
        /// Clears the chart's buffer items and the data of each compare study. ChartBaseData and
        /// the price study are not touched here. A null chart throws at the first line and is
        /// logged.
        /// </summary>
        public void ClearGraphData()
        {
            try
            {
                chart.GraphBuffer.Items.Clear();
                foreach (string currentGraphDesignerName in this.graphInstContainer.Keys)
                {
                    // Keys are only read inside this loop, so enumerating the dictionary's Keys is
                    // not disturbed.
                    if (currentGraphDesignerName.Contains(Constants.COMPARE_STUDY_ID))
                    {
                        if (currentGraphDesignerName.Contains(Constants.COMPARE_STUDY_ID))
                        {
                            GraphDesigner currentGraphDesigner = this.graphInstContainer[currentGraphDesignerName];

                            if (currentGraphDesigner.GraphAttribute is Indicators.IStudy)
                            {
                                Indicators.IStudy graphAttribute = ((Indicators.IStudy)currentGraphDesigner.GraphAttribute);
                                if (graphAttribute != null)
                                {
                                    graphAttribute.ClearGraphData();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvents(this, "Clear and LoadGraphDataFromBuffer " + ex.Message + " " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Returns live lists, not copies: the combined list by default, or the base data when
        /// isFuture is false.
        /// </summary>
        internal List<GraphDataItem> GetLocalData(bool isFuture = true)
        {
            if (isFuture)
            {
                return lstPriceDataFut;
            }

            return ChartBaseData;
        }

        /// <summary>
        /// This method adds dummy date based to charting area
        /// </summary>
        public void AddMarginRight()
        {
            // Sets the axis right margin from ati and rebuilds the combined list so the margin
            // applies to current data.
            try
            {
                GetAxis().Auto_MarginMax = ati;
                List<GraphDataItem> localData = LoadMoreData();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvents(this, "graphContainer AddMarginRight " + ex.ToString() + " " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Same as AddMarginRight, but with the caller's count as the right margin.
        /// </summary>
        internal void graphContainerMarginRight(int strokesInTrend)
        {
            GetAxis().Auto_MarginMax = strokesInTrend;
            List<GraphDataItem> localData = LoadMoreData();
        }

        /// <summary>
        /// This keeps the memory of graph intact -to avoid the problem of Graph coming to LHS
        /// </summary>
        internal void LoadFirstDate(DateTime strSetFromDateTime)
        {
            // The margin changes only for a positive count, so a target date at or before the last
            // base item leaves the axis as it was.
            int iNoOfCandles = _getNoOfDaysBetweenLastTwoDatesInBuffer(strSetFromDateTime);
            if (iNoOfCandles > 0)
            {
                GetAxis().Auto_MarginMax = iNoOfCandles;
                List<GraphDataItem> localData = LoadMoreData();
            }
        }

        /// <summary>
        /// Counts interval steps between the last base item and the given date, according to the
        /// key's interval type. Tick intervals, empty base data and any exception all give 0.
        /// </summary>
        private int _getNoOfDaysBetweenLastTwoDatesInBuffer(DateTime strSetFromDateTime)
        {
            int returnValue = 0;

            try
            {
                if (GetLocalData(false).Count > 0)
                {
                    TimeSpan dateDiff;
                    DateTime fromDate;
                    // The start point is parsed from the last item's DateValue number and DateTime
                    // string, joined with a space.
                    int lastDateValue = ChartBaseData[ChartBaseData.Count - 1].DateValue;

                    fromDate = (lastDateValue.ToString() + " " + ChartBaseData[ChartBaseData.Count - 1].DateTime).ConvertToDateTime();

                    string intervalType = GraphKey.IntervalType;

                    // Year, half-year and quarter use only the year difference and ignore months.
                    // A difference of 1 gives 1, 2 or 4 steps.
                    if (intervalType == WinFormChartConstant.IntervalType.YEAR)
                    {
                        returnValue = strSetFromDateTime.Year - fromDate.Year;
                    }
                    else if (intervalType == WinFormChartConstant.IntervalType.HALFYEAR)
                    {
                        returnValue = (strSetFromDateTime.Year - fromDate.Year) * 2;
                    }
                    else if (intervalType == WinFormChartConstant.IntervalType.QUARTER)
                    {
                        returnValue = (strSetFromDateTime.Year - fromDate.Year) * 4;
                    }
                    else if (intervalType == WinFormChartConstant.IntervalType.MONTH)
                    {
                        // Within the same year, month numbers are subtracted. Otherwise the months
                        // left in the start year, any full years between and the target month are
                        // added. For example, month 11 to month 2 two years later gives 1 + 12 + 2
                        // = 15.
                        if (strSetFromDateTime.Year == fromDate.Year)
                        {
                            returnValue = strSetFromDateTime.Month - fromDate.Month;
                        }
                        else
                        {
                            int yearDiff = strSetFromDateTime.Year - fromDate.Year;
                            if (yearDiff > 1)
                            {
                                returnValue = (12 - fromDate.Month) + ((yearDiff - 1) * 12) + strSetFromDateTime.Month;
                            }
                            else
                            {
                                returnValue = (12 - fromDate.Month) + strSetFromDateTime.Month;
                            }
                        }
                    }
                    else if (intervalType == WinFormChartConstant.IntervalType.WEEK)
                    {
                        // Whole days divided by seven, plus one. For example, 10 days gives 1 + 1
                        // = 2.
                        dateDiff = strSetFromDateTime - fromDate;
                        returnValue = (dateDiff.Days / 7) + 1;
                    }
                    else if (intervalType == WinFormChartConstant.IntervalType.DAY)
                    {
                        dateDiff = strSetFromDateTime - fromDate;
                        // Whole calendar days; a fractional day is dropped.
                        returnValue = (dateDiff.Days);
                    }
                    else if (GraphKey.IntervalType != WinFormChartConstant.IntervalType.TICK)
                    {
                        dateDiff = strSetFromDateTime - fromDate;
                        // The cast binds to TotalDays before the multiply, so days are truncated
                        // first. For example, 3.5 days at a 15-minute interval gives 3 * 60 / 15 =
                        // 12. A zero from ConvertToMin throws DivideByZeroException, which is
                        // logged, and 0 is returned.
                        returnValue = (int)dateDiff.TotalDays * 60 / ConvertToMin(GraphKey.IntervalType);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvents(this, ex.ToString());
            }
            return returnValue;
        }

        /// <summary>
        /// This method raises the event
        /// </summary>
        public void RaiseOnMultiGraphToolsDrawHandler(GraphContainer oGraphContainer, bool fromChartSettings = false)
        {
            // The axb delegate is invoked only when assigned; with no handler the call does
            // nothing.
            if (axb != null)
            {
                axb(oGraphContainer, fromChartSettings);
            }
        }
        /// <summary>
        /// Toggles AdjustCorpAction, mirrors it into the key as 1 or 0, and reloads studies from
        /// the saved graphData.MaxDateValue. MaxDateValue is set to -1 before the reload. When the
        /// key's exchange name is -1 after the reload, corporate actions are marked as not
        /// applicable.
        /// </summary>
        public void RaiseAdjustToCorpAction()
        {
            try
            {
                AdjustCorpAction = !AdjustCorpAction;
                if (AdjustCorpAction)
                {
                    GraphKey.AdjustInstCorpAction = 1;
                }
                else
                {
                    GraphKey.AdjustInstCorpAction = 0;
                }
                float day = graphData.MaxDateValue;
                MaxDateValue = -1;
                loadAllDataToStudy(day, false, false);

                if (GraphKey.CorpActionExchangeName == -1)
                {
                    IsCorpActionApplicable = false;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvents(this, "RaiseAdjustToCorpAction " + ex.Message + " " + ex.StackTrace);
            }
        }

        /// <summary>
        /// This method loads the base data to the graph container
        /// </summary>
        private void LoadBaseData()
        {
            try
            {
                // History is requested before the key fields below are reset, so the request is
                // made with the key as it stood on entry.
                DataInterface.Reference.RequestHistoryAsync(this, GraphKey, false, null);
                GraphKey.PortFolioDataLastID = 0;
                // objGraphKey refers to the same object as GraphKey, so setting
                // CacheDataEntryCount through it changes GraphKey.
                GraphKey objGraphKey = GraphKey;
                DateTime exchangeDate = Constants.ExchangeTime.Date;
                objGraphKey.CacheDataEntryCount = String.Format(exchangeDate.ToString(Constants.INTRADAY));
                GraphKey.GraphDataType = Constants.GraphDataType.DATABUFFER;
                GraphIntervalType = WinFormChartConstant.GraphIntervalType.INTRADAY;
                GraphKey.PortFolioInterval = -1;
                // isLoadLocal is true only around the GetChartBuffer call below.
                isLoadLocal = true;
                iscurrency = false;
                // iscurrency becomes true when the segment text equals either currency enum value
                // written as an integer.
                if (GraphKey.Segment == Convert.ToString((int)YearlyInterval.CURRENCY1) ||
                    GraphKey.Segment == Convert.ToString((int)YearlyInterval.CURRENCY2))
                {
                    iscurrency = true;
                }

                ChartBuffer objRuntimeChartBuffer = DataInterface.Reference.GetChartBuffer(this, GraphKey);
                isLoadLocal = false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvents(this, "LoadBaseData " + ex.Message + " " + ex.StackTrace);
            }
        }

    }


}
