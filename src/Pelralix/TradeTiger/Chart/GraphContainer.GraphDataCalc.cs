/*
 * Recalculates every study on the chart when a tick arrives, either updating the studies' latest
 * values in place or appending a new item, then moves the chart's current location to follow new
 * data. CalculatenUpdateGraphData first throttles calls outside offline mode, then builds the
 * order in which graph keys are visited. A Renko chart, if present, is handled ahead of the loop,
 * and the isRenkoAdded flag it sets tells later studies whether to rebuild from the whole brick
 * list or append only the last brick. Each study is then fed from the daily buffer, the
 * Heikin-Ashi candles, the Renko bricks or the PE band buffer, depending on the chart type and the
 * study's own graph type. Errors are reported through GeneralEvents rather than thrown, so one
 * failing study does not stop the others.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
    {
        //This function is used for ReCalculation of all Item on new Tick
        //call the UpdategraphDatalocation function which update the current index of item
        //for every Graph 
        private void CalculatenUpdateGraphData(bool isNewItem)
        {
            // The whole body sits in a try so that any failure ends up as an ExceptionEvent with a
            // null sender instead of reaching the tick handler that called this method.
            try
            {
                // The throttle applies only when live. In offline mode every call recalculates.
                if (!Constants.IsOfflineMode)
                {
                    // Returns early when less than Constants.ExchangeTime has passed since
                    // calculationTime, both measured as whole milliseconds of the time of day. For
                    // example, with a 500 ms exchange time and 300 ms elapsed, nothing is
                    // recalculated on this tick.
                    if (ApplicationHelper.ConvertTimeSpanToMillisecondsInt(DateTime.Now.TimeOfDay - this.calculationTime) < ApplicationHelper.ConvertTimeSpanToMillisecondsInt(Constants.ExchangeTime))
                        return;
                }
                // Set when the base series count changed on this tick. Studies drawn on a Renko
                // base read it to choose between rebuilding from all bricks and appending one.
                bool isRenkoAdded = false;
                // Stays 0 unless the base graph is the close series, so the location checks
                // further down compare against totalItemMissed - 1 alone in that case.
                int chartBufferCount = 0;
                // Default visiting order is the dictionary's key order.
                List<string> lstGraphKey = graphInstContainer.Keys.ToList();

                // When the base graph is the close series, the keys are reordered and the base
                // count is captured before any study runs on this tick. Comparing it afterwards
                // with ChartBaseData.Count shows whether items were added.
                if (this.GetGraphDesigner(Constants.KeyGraphData).graphKey.graphName == Constants.KeyCloseSeries)
                {
                    // The second OrderBy replaces the first as the primary key. Because LINQ
                    // ordering is stable, the result is sorted by graph type, with ties left in
                    // pane-number order.
                    lstGraphKey = graphInstContainer.OrderBy(x => x.Value.Pane.paneNumber).OrderBy(x => x.Value.graphKey.graphType).Select(x => x.Key).ToList();
                    // The close series is moved to the front so that its CLOSE-type handling sets
                    // isRenkoAdded before any dependent study in the loop reads that flag.
                    bool removedItem = lstGraphKey.Remove(Constants.KeyCloseSeries);
                    lstGraphKey.Insert(0, Constants.KeyCloseSeries);
                    chartBufferCount = ChartBaseData.Count;
                }

                // FirstOrDefault on a dictionary returns a default KeyValuePair whose Key is null
                // when no Renko chart is registered. The null-key test below relies on that.
                var renkoChartGraphDesigner = graphInstContainer.FirstOrDefault(x => x.Value.graphKey.graphType == WinFormChartConstant.GraphType.RenkoChart);
                if (renkoChartGraphDesigner.Key != null)
                {
                    GraphDesigner graphDesiger = renkoChartGraphDesigner.Value;

                    if (graphDesiger.study is IStudy)
                    {
                        IStudy renkoChart = (IStudy)graphDesiger.study;
                        if (graphDesiger.graphKey.graphType == WinFormChartConstant.GraphType.RenkoChart)
                        {
                            // Not a new item: the Renko study recomputes from the full daily
                            // series, which may add bricks, and then refreshes what it plots.
                            if (!isNewItem)
                            {
                                renkoChart.SetCalculationBase(this.graphData.ChartBuffer.lstDailySeriesGDI);

                                bool isGraphMatchWithChartType = renkoChart.CalculateGraphOnTick();

                                renkoChart.UpdateGraphPlottedItems();
                             
                                // Follows new data only when ItemCount equals the last index as
                                // counted before this tick. Example: with chartBufferCount 100,
                                // totalItemMissed 0 and ItemCount 99, a base count of 101 gives
                                // 101 + 0 - 100 = 1 > 0, so the location moves to 100. A base
                                // count of 98 gives -2 < 0, which shows the data-feed gap label
                                // instead.
                                if (this.graphData.ItemCount == chartBufferCount + this.graphData.ChartBuffer.totalItemMissed - 1)
                                {
                                    if (ChartBaseData.Count + this.graphData.ChartBuffer.totalItemMissed - chartBufferCount > 0)
                                        this.graphData.UpdateGraphDataLocation(ChartBaseData.Count + this.graphData.ChartBuffer.totalItemMissed - 1);
                                    else if (ChartBaseData.Count + this.graphData.ChartBuffer.totalItemMissed - chartBufferCount < 0)
                                        this.DatafeedGapDisplayLabel();

                                    // Clamps the location so that ItemCount never points past the
                                    // last base item, for example after the base series shrank.
                                    if (this.graphData.ItemCount > ChartBaseData.Count - 1)
                                        this.graphData.UpdateGraphDataLocation(ChartBaseData.Count + this.graphData.ChartBuffer.totalItemMissed - 1);
                                }
                                
                                // Repaints the control and its children, then refreshes the candle
                                // plotter, so the new bricks show at once.
                                this.Invalidate(true);
                                this.RefreshCandlePlotter();
                            }
                            else if(renkoChart.studyType == Constants.StudyType.CLOSE)
                            {
                                if (this.graphData.ChartBuffer.lstDailySeriesGDI.Count > 0)
                                {
                                    var item = this.graphData.ChartBuffer.lstDailySeriesGDI.Last();
                                    renkoChart.AddData(item);
                                }

                                // A change in ChartBaseData.Count against the count captured
                                // earlier means bricks were added. The same follow-the-end check
                                // as above then runs.
                                if (chartBufferCount != ChartBaseData.Count)
                                {
                                    isRenkoAdded = true;
                                    if (this.graphData.ItemCount == chartBufferCount + this.graphData.ChartBuffer.totalItemMissed - 1)
                                    {
                                        if (ChartBaseData.Count - chartBufferCount > 0)
                                            this.graphData.UpdateGraphDataLocation(ChartBaseData.Count + this.graphData.ChartBuffer.totalItemMissed - 1);
                                        else if (ChartBaseData.Count + this.graphData.ChartBuffer.totalItemMissed - chartBufferCount < 0)
                                            this.DatafeedGapDisplayLabel();

                                        if (this.graphData.ItemCount > ChartBaseData.Count - 1)
                                            this.graphData.UpdateGraphDataLocation(ChartBaseData.Count + this.graphData.ChartBuffer.totalItemMissed - 1);
                                    }
                                }
                            }
                        }
                    }
                }

                // Visits each graph in the order built above. The base graph-data entry and the
                // temporary graph are skipped.
                foreach (string graphKey in lstGraphKey)
                {                   
                    if (graphKey != Constants.KeyGraphData)
                    {
                        if (graphKey != Constants.TempGraphId)
                        {
                            GraphDesigner graphDesiger = graphInstContainer[graphKey];
                            if (graphDesiger.study is Pelralix.TradeTiger.Indicators.IStudy)
                            {
                                IStudy studyObj = (Pelralix.TradeTiger.Indicators.IStudy)graphDesiger.study;
                                // Not a new item, so the current values of existing studies are
                                // recalculated from the latest data.
                                if (!isNewItem)
                                {
                                    try
                                    {
                                        // A null graphData ends the whole method, not just this
                                        // iteration, so later studies are not recalculated either.
                                        if (this.graphData == null)
                                            return;

                                        // PR and Average PR get their own calculation base. The
                                        // false flag marks a recalculation, and the new-item path
                                        // passes true.
                                        if (graphDesiger.graphKey.graphType == WinFormChartConstant.GraphType.AveragePR || graphDesiger.graphKey.graphType == WinFormChartConstant.GraphType.PR)
                                        {
                                            SetPRCalculationBase(studyObj, false);
                                        }
                                        else if (graphDesiger.graphKey.graphType != WinFormChartConstant.GraphType.DeliveryPercentage
                                            && graphDesiger.graphKey.graphType != WinFormChartConstant.GraphType.DeliveryQuantity
                                            && graphDesiger.graphKey.graphType != WinFormChartConstant.GraphType.OI
                                            && graphDesiger.graphKey.graphType != WinFormChartConstant.GraphType.PutCallRatio
                                            && graphDesiger.graphKey.graphType != WinFormChartConstant.GraphType.Volatility
                                            && graphDesiger.graphKey.graphType != WinFormChartConstant.GraphType.IV)
                                        {
                                            // The three-level semafor is calculated only on
                                            // non-line charts.
                                            if (graphDesiger.graphKey.graphType == WinFormChartConstant.GraphType.ThreeLevelZZSemafor)
                                            {
                                                if (this.ChartType.ToString() != WinFormChartConstant.ChartType.Line.ToString())
                                                {
                                                    studyObj.Calculate(this.graphData.ChartBuffer.lstDailySeriesGDI.Last());
                                                }
                                            }
                                            else
                                            {
                                                // PE bands on daily data are based on the
                                                // WinFormChartObject buffer. They are calculated
                                                // only when the pane number is registered in
                                                // dicDFTPEBands.
                                                if (graphDesiger.graphKey.graphName == Constants.KeyPEBands && this.graphData.GraphDataType == Constants.GraphDataType.Daily)
                                                {
                                                    ChartBuffer tempChartBuffer = WinFormChartObject;
                                                    studyObj.SetCalculationBase(tempChartBuffer.lstDailySeriesGDI);

                                                    if (Constants.dicDFTPEBands.ContainsKey(this.PaneNumber))
                                                    {
                                                        studyObj.Calculate(this.graphData.ChartBuffer.lstDailySeriesGDI.Last());
                                                    }
                                                }
                                                else if (studyObj.studyType != Constants.StudyType.CLOSE)
                                                {
                                                    studyObj.Calculate(this.graphData.ChartBuffer.lstDailySeriesGDI.Last());
                                                }

                                                // Ichimoku also refreshes its total count and data
                                                // items after Calculate, but only on non-line
                                                // charts. The plotter is refreshed whether or not
                                                // the cast succeeded.
                                                if (graphDesiger.graphKey.graphType == WinFormChartConstant.GraphType.Ichimoku)
                                                {
                                                    if (graphDesiger.study is Pelralix.TradeTiger.Indicators.IStudy)
                                                    {
                                                        if (this.ChartType.ToString() != WinFormChartConstant.ChartType.Line.ToString())
                                                        {
                                                            Ichimoku ichimoku = graphDesiger.study as Ichimoku;
                                                            if (ichimoku != null)
                                                            {
                                                                ichimoku.SetTotalCount(_graphKey);
                                                                ichimoku.SetIchimokuDataItems();
                                                            }
                                                            this.RefreshCandlePlotter();
                                                        }
                                                    }
                                                }
                                            }
                                        }

                                        // A Renko graph met in the loop recomputes from the full
                                        // daily series and applies the same follow-the-end logic
                                        // as before the loop. It then repaints.
                                        if (graphDesiger.graphKey.graphType == WinFormChartConstant.GraphType.RenkoChart)
                                        {
                                            studyObj.SetCalculationBase(this.graphData.ChartBuffer.lstDailySeriesGDI);
                                            bool isBrickAdded = studyObj.CalculateGraphOnTick();
                                            studyObj.UpdateGraphPlottedItems();

                                            if (this.graphData.ItemCount == chartBufferCount + this.graphData.ChartBuffer.totalItemMissed - 1)
                                            {
                                                if (ChartBaseData.Count + this.graphData.ChartBuffer.totalItemMissed - chartBufferCount > 0)
                                                    this.graphData.UpdateGraphDataLocation(ChartBaseData.Count + this.graphData.ChartBuffer.totalItemMissed - 1);
                                                else if (ChartBaseData.Count + this.graphData.ChartBuffer.totalItemMissed - chartBufferCount < 0)
                                                    this.DatafeedGapDisplayLabel();

                                                if (this.graphData.ItemCount > ChartBaseData.Count - 1)
                                                    this.graphData.UpdateGraphDataLocation(ChartBaseData.Count + this.graphData.ChartBuffer.totalItemMissed - 1);
                                            }

                                            this.Invalidate(true);
                                            this.RefreshCandlePlotter();
                                        }
                                    }
                                    catch (InvalidOperationException ex)
                                    {
                                        GeneralEvents.Reference.ExceptionEvent(this, new ExceptionData("GraphCalculateAndUpdate", ex.StackTrace, "Error", ex.Message));
                                    }
                                    catch (Exception ex)
                                    {
                                        GeneralEvents.Reference.ExceptionEvent(this, new ExceptionData("GraphCalculateAndUpdate", ex.StackTrace, "Error", ex.Message));
                                    }
                                }
                                else
                                {
                                    try
                                    {
                                        // New-item path: a study is extended only when it already
                                        // has plotted data and its own IsItemCanAdd allows another
                                        // item.
                                        if (studyObj != null && studyObj.graphDataStudy != null)
                                        {
                                            if (studyObj.graphDataStudy.Count > 0)
                                            {
                                                if (studyObj.IsItemCanAdd())
                                                {
                                                    if (graphDesiger.graphKey.graphType == WinFormChartConstant.GraphType.AveragePR || graphDesiger.graphKey.graphType == WinFormChartConstant.GraphType.PR)
                                                    {
                                                        SetPRCalculationBase(studyObj, true);
                                                    }                                                    
                                                    else if (graphDesiger.graphKey.graphType != WinFormChartConstant.GraphType.HeikinAshi && this.ChartType == WinFormChartConstant.ChartType.HeikinAshi)
                                                    {
                                                        HeikinAshi heikinAshiGraphDesigner = graphInstContainer[Constants.KeyHeikinAshiSeries].study as HeikinAshi;
                                                        if (heikinAshiGraphDesigner != null && heikinAshiGraphDesigner.lstHeiknGDI.Count > 0)
                                                        {
                                                            studyObj.AddData(heikinAshiGraphDesigner.lstHeiknGDI.Last());
                                                        }
                                                    }
                                                    else if (graphDesiger.graphKey.graphType != WinFormChartConstant.GraphType.RenkoChart && this.GetGraphDesigner(Constants.KeyGraphData).graphKey.graphName == Constants.KeyCloseSeries)
                                                    {
                                                        RenkoChart renkoChartDesigner = graphInstContainer[Constants.KeyCloseSeries].study as RenkoChart;
                                                        if (renkoChartDesigner != null && renkoChartDesigner.lstRenkoGDI.Count > 0)
                                                        {
                                                            if (isRenkoAdded)
                                                            {
                                                                studyObj.SetCalculationBase(renkoChartDesigner.lstRenkoGDI);
                                                                studyObj.UpdateGraphPlottedItems();
                                                            }
                                                            else
                                                                studyObj.AddData(renkoChartDesigner.lstRenkoGDI.Last());
                                                        }
                                                    }
                                                    else if (graphDesiger.graphKey.graphName == Constants.KeyPEBands && this.graphData.GraphDataType == Constants.GraphDataType.Daily)
                                                    {
                                                        ChartBuffer tempChartBuffer = WinFormChartObject;
                                                        studyObj.SetCalculationBase(tempChartBuffer.lstDailySeriesGDI);

                                                        if (Constants.dicDFTPEBands.ContainsKey(this.PaneNumber))
                                                        {
                                                            studyObj.AddData(this.graphData.ChartBuffer.lstDailySeriesGDI.Last());
                                                        }
                                                    }
                                                    else                                                    
                                                        studyObj.AddData(this.graphData.ChartBuffer.lstDailySeriesGDI.Last());

                                                    // CLOSE-type studies detect a grown base series, set
                                                    // isRenkoAdded for the studies after them, and move
                                                    // the location to the new end when the view was at
                                                    // the old end.
                                                    if (studyObj.studyType == Constants.StudyType.CLOSE)
                                                    {
                                                        if (chartBufferCount != ChartBaseData.Count)
                                                        {
                                                            isRenkoAdded = true;
                                                            if (this.graphData.ItemCount == chartBufferCount + this.graphData.ChartBuffer.totalItemMissed - 1)
                                                            {
                                                                if (ChartBaseData.Count - chartBufferCount > 0)
                                                                    this.graphData.UpdateGraphDataLocation(ChartBaseData.Count + this.graphData.ChartBuffer.totalItemMissed - 1);
                                                                else if (ChartBaseData.Count + this.graphData.ChartBuffer.totalItemMissed - chartBufferCount < 0)
                                                                    this.DatafeedGapDisplayLabel();

                                                                if (this.graphData.ItemCount > ChartBaseData.Count - 1)
                                                                    this.graphData.UpdateGraphDataLocation(ChartBaseData.Count + this.graphData.ChartBuffer.totalItemMissed - 1);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    catch (InvalidOperationException ex)
                                    {
                                        GeneralEvents.Reference.ExceptionEvent(this, new ExceptionData("GraphCalculateAndUpdate", ex.StackTrace, "Error", ex.Message));
                                    }
                                    catch (Exception ex)
                                    {
                                        GeneralEvents.Reference.ExceptionEvent(this, new ExceptionData("GraphCalculateAndUpdate", ex.StackTrace, "Error", ex.Message));
                                    }
                                }

                                // Runs for Weighted graphs on both paths, after the try, so an
                                // exception raised here is caught only by the outer handler and
                                // stops the loop.
                                if (graphDesiger.graphKey.graphType == WinFormChartConstant.GraphType.Weighted)
                                {
                                    this.AddLastItemAsWeightedData(graphDesiger.study);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches anything that escapes the per-study handlers, including the key
                // reordering and the Renko pre-pass. It is reported with a null sender.
                GeneralEvents.Reference.ExceptionEvent(null, new ExceptionData("GraphCalculateAndUpdate", ex.StackTrace, "Error", ex.Message));
            }
        }
    }
}
