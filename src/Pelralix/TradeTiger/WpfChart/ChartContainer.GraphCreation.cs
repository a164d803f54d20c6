/*
 * Builds, reloads and rearranges the graphs shown in a chart container. CreateGraph turns one
 * canvas's study into a drawn chart object, registers it in DicICharts and copies its cursor,
 * event dispatcher, caption panel and view info onto the canvas info. RefreshGraph clears every
 * canvas and then calls RequestAndPlot for each buffered graph key that passes
 * IsGraphKeyToRefresh. RequestAndPlot picks the chart type, reloads historical data, redraws the
 * chart and rebuilds the candlestick patterns. ChangeGraphArrangement and ChangeIndicatorSequence
 * move a canvas to another row by renumbering CanvasRowIndex values and moving caption panels
 * between the entries of DicCaptionStackPanel, then rearrange the graphs and redraw the grid. Each
 * method catches and logs its own exceptions, so a failure ends only the call it happens in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using Pelralix.TradeTiger.Data;
using System.Xml.Linq;
using Pelralix.TradeTiger.WpfChart.Bar;
using Pelralix.TradeTiger.WpfChart.CandleStick;
using Pelralix.TradeTiger.WpfChart.Factory;
using Pelralix.TradeTiger.WpfChart.StockBar;
using Pelralix.TradeTiger.WpfChart.PolyLine;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Indicators;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.WpfChart.PatternFinder;
using Pelralix.TradeTiger.WpfChart.Tools;
using Pelralix.TradeTiger.DataModel;


namespace Pelralix.TradeTiger.WpfChart
{
    /// <summary>
    /// Interaction logic for GraphContainer.xaml
    /// </summary>
    public partial class ChartContainer : UserControl
    {
        #region Methods

        /// <summary>
        /// Create a Graph
        /// </summary>
        /// <param name="cCanvas">Canvas Type</param>
        private void CreateGraph(cCanvasInfo cCanvas)
        {
            // Any failure in this method, such as a missing study, an unknown graph type name or a
            // duplicate chart key, is logged by the catch at the end, and the rest of the setup
            // for this canvas is skipped.
            try
            {
                // The canvas is emptied first, so a graph type that matches no case below leaves
                // the canvas blank.
                cCanvas.ChartCanvas.Children.Clear();
                ICharts cGraphObject = null;
                string _sIndicatorID = cCanvas.ConnectedIndicator;
                // The indexer throws KeyNotFoundException when no study is registered under the
                // canvas's indicator ID.
                IStudy cStudiesObject = DicStudies[_sIndicatorID];

                // The graph type is parsed from the indicator ID itself, so the ID must exactly
                // match a GraphType member name such as CandleStick (the parse is case-sensitive),
                // or Enum.Parse throws.
                MyConstant.GraphType _enumGraphType = ((MyConstant.GraphType)Enum.Parse(typeof(MyConstant.GraphType), cCanvas.ConnectedIndicator));

                switch (_enumGraphType)
                {
                    // All three price chart types share one path and are all drawn with the
                    // CandleStick chart type.
                    case MyConstant.GraphType.CandleStick:
                    case MyConstant.GraphType.HLOC:
                    case MyConstant.GraphType.StockBar:
                        CreateChart(cCanvas);
                        cGraphObject = CreateIGraph(cStudiesObject, WPFChartConstants.ChartTypes.CandleStick, Brushes.Green, Brushes.Red, Brushes.Green, false, false);

                        // When the study already has a result dictionary, the result list is
                        // rebuilt from Data and plotted through cBar.PlotData; otherwise DrawChart
                        // draws the raw study.
                        if (cStudiesObject.dicResultData != null)
                        {
                            cStudiesObject.Arguments = cChar.cChartProperties.ToString();

                            int _intIndex = 0;
                            // The counter is captured by the lambda and ToList runs the projection
                            // in order, so the items get indexes 0, 1, 2 and so on. The fourth
                            // argument is the length of the first TempResult value's string form,
                            // for example 6 for 123.45, and it throws when TempResult is empty.
                            cStudiesObject.dicResultData[cStudiesObject.ID] = cStudiesObject.Data.Select<GraphDataItem, ResultData>(item => new ResultData(item.DataType, item.ChartData, item.TempResult, item.TempResult[0].ToString().Length, _intIndex++)).ToList();

                            // The advanced options for this graph type are looked up by its name;
                            // a missing entry throws and the outer catch ends the setup before the
                            // chart is registered.
                            foreach (var _enumAdvGraphType in this.dicAdvOptions[_enumGraphType.ToString()].Keys)
                            {
                                // Each option is applied in its own try block, so one value that
                                // fails to convert or whose index is out of range is logged and
                                // the loop goes on with the remaining options.
                                try
                                {
                                    // The option name is lowercased before the lookup; a negative
                                    // result means no matching result entry was found, and that
                                    // option is skipped.
                                    int _LocatorID = this.FindLocator(_enumAdvGraphType.ToLower(), string.Empty);

                                    if (_LocatorID >= 0)
                                    {
                                        cStudiesObject.dicResultData[cStudiesObject.ID][_LocatorID].Value = Convert.ToDouble(dicAdvOptions[_enumGraphType.ToString()][_enumAdvGraphType]);
                                    }
                                }
                                catch (Exception _ex)
                                {
                                    GeneralEvents.Reference.LogException(Utility.GetCurrentMethodName(), _ex);
                                }

                            }

                            // The as cast gives null when the chart object is not a cBar, and the
                            // PlotData call below then throws into the outer catch.
                            cBar _cBar = (cGraphObject as cBar);

                            // The canvas's row is stored on the shared chartData before drawing,
                            // and every draw call uses the same StartRecord and EndRecord, so only
                            // the visible record range is plotted.
                            this.chartData.CanvasRowIndex = cCanvas.CanvasRowIndex;
                            _cBar.PlotData(cStudiesObject, cCanvas, this.TickSpace, this.chartData.StartRecord, this.chartData.EndRecord);

                            // The Y axis and horizontal lines are set after the data is plotted,
                            // on the left and right axis canvases and the children of the top
                            // canvas.
                            cGraphObject.SetYaxis_with_HorizontalLines(cStudiesObject, this.cnvsLeft, this.cnvsRight, this.cnvsTop.Children, cCanvas, this.chartData.StartRecord, this.chartData.EndRecord);
                        }
                        else
                        {
                            this.chartData.CanvasRowIndex = cCanvas.CanvasRowIndex;
                            cGraphObject.DrawChart(cStudiesObject, cCanvas, this.TickSpace, this.chartData.StartRecord, this.chartData.EndRecord);
                            cGraphObject.SetYaxis_with_HorizontalLines(cStudiesObject, this.cnvsLeft, this.cnvsRight, this.cnvsTop.Children, cCanvas, this.chartData.StartRecord, this.chartData.EndRecord);
                        }

                        // Dictionary.Add throws on a duplicate key, so creating a graph twice for
                        // the same indicator ends here without the canvas properties below being
                        // copied.
                        DicICharts.Add(cCanvas.ConnectedIndicator, cGraphObject);
                        // The cursor, event dispatcher, caption panel and view info are copied to
                        // the canvas info because the rest of the container works through the
                        // canvas info; ChangeGraphArrangement, for example, moves CLabelStackPanel
                        // between rows.
                        cCanvas.Cursor = cGraphObject.Cursor;
                        cCanvas.cGraphEventDispatcher = cGraphObject.cGraphEventDispatcher;

                        cCanvas.CLabelStackPanel = cGraphObject.CLabelStackPanel;
                        cCanvas.GraphInfo = cGraphObject.GraphViewInfo;

                        break;

                    // Works like the price chart path but builds two result lists, ClosePrice and
                    // DeliverablesQuantity, from the same Data items.
                    case MyConstant.GraphType.DPCandleStick:

                        CreateChart(cCanvas);
                        cGraphObject = CreateIGraph(cStudiesObject, WPFChartConstants.ChartTypes.CandleStick, Brushes.Green, Brushes.Red, Brushes.Green, false, false);

                        if (cStudiesObject.dicResultData != null)
                        {
                            cStudiesObject.Arguments = cChar.cChartProperties.ToString();

                            int _intIndex = 0;
                            cStudiesObject.dicResultData["ClosePrice"] = cStudiesObject.Data.Select<GraphDataItem, ResultData>(item => new ResultData(item.DataType, item.ChartData, item.TempResult, item.TempResult[0].ToString().Length, _intIndex++)).ToList();
                            // The counter is reset so that the second list is also numbered from
                            // 0.
                            _intIndex = 0;
                            cStudiesObject.dicResultData["DeliverablesQuantity"] = cStudiesObject.Data.Select<GraphDataItem, ResultData>(item => new ResultData(item.DataType, item.ChartData, item.TempResult, item.TempResult[0].ToString().Length, _intIndex++)).ToList();

                            // Each graph master entry selects a graph key based on its OrderID and
                            // replaces the LstResultData of the matching Data item with delivery
                            // percentage data for that order; an exception here leaves the ForEach
                            // and ends in the outer catch.
                            lstdpGraphMaster.ForEach(dItem =>
                            {
                                string _GraphKey = String.Empty;
                                switch ((DeliveryPercentageGraphMaster.GraphOrder)dItem.OrderID)
                                {
                                    case DeliveryPercentageGraphMaster.GraphOrder.DeliverablesQuantity:
                                        _GraphKey = dItem.ClosePriceGraphKey;
                                        break;
                                    case DeliveryPercentageGraphMaster.GraphOrder.ClosingPrice:
                                        _GraphKey = dItem.DeliverablesQuantityGraphKey;
                                        break;
                                }
                                cStudiesObject.Data[cStudiesObject.GetIndexByKey(_GraphKey)].LstResultData = cChartData.GetDeliveryPercentageData((DeliveryPercentageGraphMaster.GraphOrder)dItem.OrderID);
                            });

                            this.chartData.CanvasRowIndex = cCanvas.CanvasRowIndex;
                            (cGraphObject as cBar).PlotData(cStudiesObject, cCanvas, this.TickSpace, this.chartData.StartRecord, this.chartData.EndRecord);
                            cGraphObject.SetYaxis_with_HorizontalLines(cStudiesObject, this.cnvsLeft, this.cnvsRight, this.cnvsTop.Children, cCanvas, this.chartData.StartRecord, this.chartData.EndRecord);
                        }
                        else
                        {
                            this.chartData.CanvasRowIndex = cCanvas.CanvasRowIndex;
                            cGraphObject.DrawChart(cStudiesObject, cCanvas, this.TickSpace, this.chartData.StartRecord, this.chartData.EndRecord);
                            cGraphObject.SetYaxis_with_HorizontalLines(cStudiesObject, this.cnvsLeft, this.cnvsRight, this.cnvsTop.Children, cCanvas, this.chartData.StartRecord, this.chartData.EndRecord);
                        }

                        DicICharts.Add(cCanvas.ConnectedIndicator, cGraphObject);
                        cCanvas.Cursor = cGraphObject.Cursor;
                        cCanvas.cGraphEventDispatcher = cGraphObject.cGraphEventDispatcher;

                        cCanvas.CLabelStackPanel = cGraphObject.CLabelStackPanel;
                        cCanvas.GraphInfo = cGraphObject.GraphViewInfo;

                        break;
                    // Line graphs are drawn through cPolyLine and, unlike the other paths, also
                    // get their cursor set up at the end.
                    case MyConstant.GraphType.LineGraph:
                        CreateChart(cCanvas);
                        cGraphObject = CreateIGraph(cStudiesObject, WPFChartConstants.ChartTypes.LineGraph, Brushes.Green, Brushes.Red, Brushes.Green, false, false);


                        // The result list is rebuilt only when the first list in the result
                        // dictionary is empty; First throws when the dictionary has no entries,
                        // and a null dictionary throws too, both ending in the outer catch.
                        if (cStudiesObject.dicResultData[cStudiesObject.dicResultData.Keys.First()].Count < 1)
                        {
                            cStudiesObject.Arguments = cChar.cChartProperties.ToString();

                            // Here the counter starts at 1, so the items get 1, 2, 3 and so on.
                            int _intIndex = 1;
                            cStudiesObject.dicResultData[cStudiesObject.ID] = cStudiesObject.Data.Select<GraphDataItem, ResultData>(item => new ResultData(item.DataType, item.ChartData, item.TempResult, item.TempResult[0].ToString().Length, _intIndex++)).ToList();
                        }


                        // The explicit cast to cPolyLine below throws InvalidCastException if the
                        // chart object created for LineGraph is of another type.
                        this.chartData.CanvasRowIndex = cCanvas.CanvasRowIndex;

                        ((cPolyLine)cGraphObject).DrawChart(cStudiesObject, cCanvas, this.TickSpace, this.chartData.StartRecord, this.chartData.EndRecord);
                        cGraphObject.SetYaxis_with_HorizontalLines(cStudiesObject, this.cnvsLeft, this.cnvsRight, this.cnvsTop.Children, cCanvas, this.chartData.StartRecord, this.chartData.EndRecord);

                        DicICharts.Add(cCanvas.ConnectedIndicator, cGraphObject);
                        cCanvas.Cursor = cGraphObject.Cursor;
                        cCanvas.cGraphEventDispatcher = cGraphObject.cGraphEventDispatcher;

                        //To fill the CanvasInfo, so that it should be used in Indicator formula editor for Simple Line graph
                        cCanvas.CLabelStackPanel = cGraphObject.CLabelStackPanel;
                        cCanvas.GraphInfo = cGraphObject.GraphViewInfo;

                        // Cursor setup runs last, after the canvas has received the graph's cursor
                        // and event dispatcher.
                        this.InitializeCursor(cCanvas);

                        break;
                    // Any other parsed graph type does nothing here, so its canvas stays empty
                    // after the clear at the start.
                    default:
                        break;
                }
            }
            catch (Exception _ex)
            {
                GeneralEvents.Reference.LogException(Utility.GetCurrentMethodName(), _ex);
            }
        }



        /// <summary>
        /// MouseUp Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Value_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Mouse-up only clears the mnuRBand flag; no other state changes.
            try
            {
                mnuRBand = false;   //mnuRBand : EvnetCapture
            }
            catch (Exception _ex)
            {
                GeneralEvents.Reference.LogException(Utility.GetCurrentMethodName(), _ex);
            }
        }

        /// <summary>
        /// It will fetch all the buffered data and plot whoile chart if major study type of that chart is changed.
        /// <list type="number|bullet">
        /// <item>ClearAllSummaries</item>
        /// <item>Clear the canvas of each graph</item>
        /// <item>Fetch Data From ChartDataBuffer with GraphKeys</item>
        /// <item>Plot Fundamental Indicator with FundamentalData</item>
        /// </list>
        /// </summary>
        public void RefreshGraph()
        {
            // Refresh order: clear summaries and canvases, reload each buffered graph key, reset
            // the first visible index, then rerun fundamental indicators if there is data
            // feedback, and last show the summaries again.
            try
            {
                List<GraphKey> _lstGraphKey;

                GeneralEvents.Reference.LogCommunicationDetails(this, "Chart Graph Refresh Start Time : " + HighPerformanceTimer.GetLatestTime().ToString());
                // The repeated-data command is cleared here and again in each RequestAndPlot call.
                this.RepeatedDataCommand = string.Empty;
                this.ClearAllSummaries();

                //Clear the canvas of each graph
                foreach (KeyValuePair<string, cCanvasInfo> _kvStudy in this.dicCanvasInfo)
                {
                    // Only the children of each canvas are removed; the canvas entries stay in
                    // dicCanvasInfo, so RequestAndPlot can still take the first of them as the
                    // main canvas.
                    _kvStudy.Value.ChartCanvas.Children.Clear();
                }
                if (this.el != null)
                {
                    // The el delegate is called with the current graph key only when a handler is
                    // set.
                    this.el(this.GraphKey);
                }
                //
                bool _hasDataInBuffer = ChartDataBuffer.Reference.HasSnapShotForChart(this.GraphKey);
                var _dicDataFeedBack = ChartDataBuffer.GetDataFeedBack();
                Dictionary<GraphKey, List<object>> _dicObject = ChartDataBuffer.Reference.GetObjectToRefreshGraph();

                if (_dicObject.Count > 0)
                {
                    // Only buffered keys that pass IsGraphKeyToRefresh are reloaded; when none
                    // pass, no data is requested and the canvases stay cleared.
                    _lstGraphKey = _dicObject.Keys.Where(IsGraphKeyToRefresh).ToList();

                    if (_lstGraphKey.Count > 0)
                    {
                        // RequestAndPlot catches its own exceptions, so a failed reload for one
                        // key does not stop the keys after it.
                        _lstGraphKey.ForEach(item => this.RequestAndPlot(item));
                    }
                }

                //Reset the first visible index of the GraphKey
                if (this.GraphKey.GraphDataType == Constants.GraphDataType.LoadPastData)
                {
                    this.GraphKey.IndexOfFirstVisibleData = 0;
                }
                else
                {
                    this.GraphKey.IndexOfFirstVisibleData = 0;
                }

                if (_dicDataFeedBack.Count > 0)
                {
                    // The keys are copied into a list first because removing entries from a
                    // Dictionary while enumerating its Keys throws InvalidOperationException.
                    List<GraphKey> _lstUniqueParentGraphs = _dicDataFeedBack.Keys.ToList();

                    _lstUniqueParentGraphs.ForEach(_gKey => _dicDataFeedBack.Remove(_gKey));

                    // The lock keeps other code that locks DicStudies from changing it during the
                    // loop; only studies that are FundamentalIndicator are fed data again.
                    lock (DicStudies)
                    {
                        foreach (var _keyValuePair in DicStudies)
                        {
                            if (_keyValuePair.Value is FundamentalIndicator)
                            {
                                DataFeedBackForFundamentalIndicator(_keyValuePair.Value);
                            }
                        }
                    }
                }

                // Summaries are shown again at the end, after ClearAllSummaries removed them at
                // the start.
                SummaryDetails.ShowSummaryDetails(this);
                GeneralEvents.Reference.LogCommunicationDetails(this, "Chart Graph Refresh End Time : " + HighPerformanceTimer.GetLatestTime().ToString());
            }
            catch (Exception _ex)
            {
                GeneralEvents.Reference.LogException(Utility.GetCurrentMethodName(), _ex);
            }

        }

        /// <summary>
        /// Loads data from server and plots on the chart with a specific graph key.
        /// <list type="number|bullet">
        /// <item>HistoricalData()</item>
        /// <item>SetCurrentPrice</item>
        /// <item>GetCandlestickPatterns</item>
        /// <item>SetSummaryDetails</item>
        /// </list>
        /// </summary>
        /// <param name="addGraphKey">Graph key to identify an individual graph.</param>
        public void RequestAndPlot(GraphKey addGraphKey)
        {
            // Exceptions at any step are logged and end the reload; steps already done, such as
            // clearing the chart, are not undone.
            try
            {
                this.RepeatedDataCommand = string.Empty;

                // This runs before SetGraphKeys, so it uses the container's graph key as it was
                // before the new key is applied.
                ChartDataBuffer.Reference.RequestedLatestTime(this, this.GraphKey);

                // The first and last buffered times are copied from ChartDataInfo onto the new key
                // before it is applied.
                addGraphKey.LastUpdatedTimeBuffer = ChartDataInfo.LastUpdatedTimeBuffer;
                addGraphKey.FirstUpdatedTimeBuffer = ChartDataInfo.FirstUpdatedTimeBuffer;


                this.SetGraphKeys(addGraphKey);

                // The first canvas entry is treated as the main chart canvas. First throws if
                // dicCanvasInfo is empty, and the catch then ends the whole reload.
                KeyValuePair<string, cCanvasInfo> _kvStudy = this.dicCanvasInfo.First();
                cCanvasInfo _StudyCanvasInfo = _kvStudy.Value;

                //In following case, donot use Bar or CandleStick, Use LineGraph
                if (this.GraphKey.GraphDataType == Constants.GraphDataType.RealTime || this.GraphKey.GraphDataType == Constants.GraphDataType.RealTimeAfterFetch)
                {
                    // Only real-time keys whose ID contains "xlsform" (case-sensitive) are
                    // changed: CandleStick or Bar becomes LineGraph. For example, RealTime with
                    // CandleStick gives LineGraph, while LoadPastData with CandleStick keeps
                    // CandleStick.
                    if (this.GraphKey.ID.Contains("xlsform"))
                    {
                        if (oChartType == WPFChartConstants.ChartTypes.CandleStick || oChartType == WPFChartConstants.ChartTypes.Bar)
                        {
                            _StudyCanvasInfo.ChartType = WPFChartConstants.ChartTypes.LineGraph;
                        }
                        else
                        {
                            _StudyCanvasInfo.ChartType = oChartType;
                        }
                    }
                    else
                    {
                        _StudyCanvasInfo.ChartType = oChartType;
                    }
                }
                else
                {
                    _StudyCanvasInfo.ChartType = oChartType;
                }

                // The canvas handler is refreshed once before the chart is cleared and again after
                // the data is loaded.
                RefreshCanvasHandler();
                this.ClearChart();

                // RealTimeAfterFetch requests only the buffered time range, passed as strings,
                // when both buffered times are above 0; in every other case the request is made
                // without a range.
                if (this.GraphKey.GraphDataType != Constants.GraphDataType.RealTimeAfterFetch)
                {
                    this.HistoricalData(ChartDataBuffer.Reference.HistoricalDataRequest(this, this.GraphKey));
                }
                else
                {
                    if (ChartDataInfo.FirstUpdatedTimeBuffer > 0 && ChartDataInfo.LastUpdatedTimeBuffer > 0)
                    {
                        this.HistoricalData(ChartDataBuffer.Reference.HistoricalDataRequest(this, this.GraphKey, this.ChartDataInfo.FirstUpdatedTimeBuffer.ToString(), this.ChartDataInfo.LastUpdatedTimeBuffer.ToString()));
                    }
                    else
                    {
                        this.HistoricalData(ChartDataBuffer.Reference.HistoricalDataRequest(this, this.GraphKey));
                    }
                }

                //To Set CurrentPrice
                if (this.cChar.ShowCurrentPriceLine)
                {
                    // The current price line is redrawn only when the chart's ShowCurrentPriceLine
                    // option is on.
                    this.SetCurrentPriceLine(this.cChar);
                }

                RefreshCanvasHandler();
                this.RedrawChart();

                // A floating data window is refreshed only if one is open.
                if (this.dataWindowFloating != null)
                {
                    this.dataWindowFloating.Refresh();
                }

                //Create the Candlestick Patterns again
                if (this.lstCandleStickPattern.Count > 0)
                {
                    // The pattern names are copied first, because clearing lstCandleStickPattern
                    // would lose them; each one is then added again from the copy, against the
                    // newly loaded data.
                    List<string> _lstPattern = this.lstCandleStickPattern.ToList();
                    this.DicPatternList.Clear();
                    this.lstCandleStickPattern.Clear();
                    _lstPattern.ForEach(this.AddCandleStickPattern);
                }

                // The pattern toggle button is updated even when no patterns were rebuilt.
                this.SetPatternToToggleButton();

                SummaryDetails.ShowSummaryDetails(this);
            }
            catch (Exception _ex)
            {
                GeneralEvents.Reference.LogException(Utility.GetCurrentMethodName(), _ex);
            }
        }

        /// <summary>
        /// MouseDown Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void grdCenter_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // A canvas is picked up only in rearrange mode, which the mnuDecrement flag turns
                // on.
                if (mnuDecrement)             //If Rearrange Mode is set
                {
                    // The position is taken relative to grdCenter, and InputHitTest returns the
                    // topmost element hit at that point.
                    var loc = Mouse.GetPosition(grdCenter);
                    var hitelement = grdCenter.InputHitTest(loc);
                    // The hit element is assumed to be a TextBlock whose Tag is a cCanvasInfo. A
                    // click anywhere else causes a cast failure, which is logged, and cnvsIndicator keeps its
                    // previous value.
                    cnvsIndicator = ((cCanvasInfo)((TextBlock)hitelement).Tag).ChartCanvas;
                }
            }
            catch (Exception _ex)
            {
                GeneralEvents.Reference.LogException(Utility.GetCurrentMethodName(), _ex);
            }
        }

        /// <summary>
        /// Change Arrangement of Graph
        /// </summary>
        /// <param name="sourceInfo">Current Canvas Info</param>
        /// <param name="targetInfo">Destination Canvas Info</param>
        private void ChangeGraphArrangement(cCanvasInfo sourceInfo, cCanvasInfo targetInfo)
        {
            // CanvasRowIndex values are renumbered so that the source canvas ends up in the
            // target's row or next to it; the captions follow each change of row.
            try
            {
                // A move within the same row is ignored when GetStudyCount reports fewer than 2
                // studies in that row.
                if (sourceInfo.CanvasRowIndex == targetInfo.CanvasRowIndex)
                {
                    if (GetStudyCount(sourceInfo.CanvasRowIndex) < 2)
                    {
                        return; //There is only one Graph
                    }
                }
                //Move from Top to Bottom
                if (sourceInfo.CanvasRowIndex < targetInfo.CanvasRowIndex)
                {
                    // A move down by one row is also ignored when the source row has fewer than 2
                    // studies.
                    if (Math.Abs(targetInfo.CanvasRowIndex - sourceInfo.CanvasRowIndex) == 1)
                    {
                        if (GetStudyCount(sourceInfo.CanvasRowIndex) < 2)
                        {
                            return; //Change Sequence is not applicable, as there is 2 graphs only.
                        }
                    }

                    int _intNewRowOfB = targetInfo.CanvasRowIndex;
                    int _intNewRowOfA = sourceInfo.CanvasRowIndex;
                    // The lock keeps any other code that locks dicCanvasInfo from interleaving
                    // with the renumbering; a missing row in DicCaptionStackPanel throws, and the
                    // catch logs it with any changes already made kept.
                    lock (this.dicCanvasInfo)
                    {
                        //When the canvas move to another Observable Row, move canvas to top
                        (DicCaptionStackPanel[_intNewRowOfA] as StackPanel).Children.Remove(sourceInfo.CLabelStackPanel);

                        //First Decrement all next graph Observable row index.
                        if (GetStudyCount(_intNewRowOfA) < 1)
                        {
                            // Old row now empty: the rows strictly between old and target move up
                            // by one. For example, source 1 and target 4 turn rows 2 and 3 into 1
                            // and 2, and the source goes to 3.
                            foreach (KeyValuePair<string, cCanvasInfo> _canvas in this.dicCanvasInfo)
                            {
                                if (_canvas.Value.CanvasRowIndex < _intNewRowOfB && _canvas.Value.CanvasRowIndex > _intNewRowOfA)
                                {
                                    (DicCaptionStackPanel[_canvas.Value.CanvasRowIndex] as StackPanel).Children.Remove(_canvas.Value.CLabelStackPanel);
                                    _canvas.Value.CanvasRowIndex--;
                                    (DicCaptionStackPanel[_canvas.Value.CanvasRowIndex] as StackPanel).Children.Add(_canvas.Value.CLabelStackPanel);
                                }
                            }

                            //Broadcast old Observable row, where Bottom graphs row index is changed. So This Canvas Index become last row before.
                            sourceInfo.CanvasRowIndex = _intNewRowOfB - 1;
                        }
                        else
                        {
                            // Old row not empty: every other canvas at or below the target row
                            // moves down by one. For example, source 1 and target 3 turn rows 3
                            // and 4 into 4 and 5, and the source takes row 3.
                            foreach (KeyValuePair<string, cCanvasInfo> _canvas in this.dicCanvasInfo)
                            {
                                if (_canvas.Value.CanvasRowIndex >= _intNewRowOfB && _canvas.Value.ConnectedIndicator != sourceInfo.ConnectedIndicator)
                                {
                                    int _intOldRow = _canvas.Value.CanvasRowIndex;
                                    _canvas.Value.CanvasRowIndex++;
                                    int _intNewRow = _canvas.Value.CanvasRowIndex;
                                    this.MoveCaption(_intOldRow, _intNewRow, _canvas.Value);
                                }
                            }
                            sourceInfo.CanvasRowIndex = _intNewRowOfB;
                        }

                        // The caption is added only if missing, because WPF throws when a visual
                        // that is already a child of the panel is added again.
                        if (!(DicCaptionStackPanel[sourceInfo.CanvasRowIndex] as StackPanel).Children.Contains(sourceInfo.CLabelStackPanel))
                        {
                            (DicCaptionStackPanel[sourceInfo.CanvasRowIndex] as StackPanel).Children.Add(sourceInfo.CLabelStackPanel);
                        }
                        // RearrangeGraph runs inside the lock, after all row indexes are final.
                        this.RearrangeGraph();
                    }
                }
                // Move from Bottom to Top
                else
                {
                    // This branch also handles equal rows that passed the count check, as well as
                    // moves upward.
                    int _intNewRowOfB = targetInfo.CanvasRowIndex;
                    int _intRowOfA = sourceInfo.CanvasRowIndex;
                    lock (this.dicCanvasInfo)
                    {
                        (DicCaptionStackPanel[_intRowOfA] as StackPanel).Children.Remove(sourceInfo.CLabelStackPanel);
                        if (GetStudyCount(_intRowOfA) < 1)
                        {
                            // Old row now empty: the rows from the target up to but not including
                            // the old row move down by one. For example, source 4 and target 2
                            // turn rows 2 and 3 into 3 and 4, and the source takes row 2.
                            foreach (KeyValuePair<string, cCanvasInfo> _canvas in this.dicCanvasInfo)
                            {
                                if (_canvas.Value.CanvasRowIndex >= _intNewRowOfB && _canvas.Value.CanvasRowIndex < _intRowOfA)
                                {
                                    (DicCaptionStackPanel[_canvas.Value.CanvasRowIndex] as StackPanel).Children.Remove(_canvas.Value.CLabelStackPanel);
                                    _canvas.Value.CanvasRowIndex++;
                                    (DicCaptionStackPanel[_canvas.Value.CanvasRowIndex] as StackPanel).Children.Add(_canvas.Value.CLabelStackPanel);
                                }
                            }
                        }
                        else
                        {
                            // Old row not empty: every other canvas at or below the target row
                            // moves down by one to make room for the source.
                            foreach (KeyValuePair<string, cCanvasInfo> _canvas in this.dicCanvasInfo)
                            {
                                if (_canvas.Value.CanvasRowIndex >= _intNewRowOfB && _canvas.Value.ConnectedIndicator != sourceInfo.ConnectedIndicator)
                                {
                                    int _intOldRow = _canvas.Value.CanvasRowIndex;
                                    _canvas.Value.CanvasRowIndex++;
                                    int _intNewRow = _canvas.Value.CanvasRowIndex;
                                    this.MoveCaption(_intOldRow, _intNewRow, _canvas.Value);
                                }
                            }
                        }
                        //Broadcast new Observable row, where Bottom graphs row index is changed.
                        sourceInfo.CanvasRowIndex = _intNewRowOfB;

                        // As in the downward move, the caption is added only if it is not already
                        // in the new row's panel.
                        if (!(DicCaptionStackPanel[sourceInfo.CanvasRowIndex] as StackPanel).Children.Contains(sourceInfo.CLabelStackPanel))
                        {
                            (DicCaptionStackPanel[sourceInfo.CanvasRowIndex] as StackPanel).Children.Add(sourceInfo.CLabelStackPanel);
                        }
                        this.RearrangeGraph();
                    }
                }

                // The grid is redrawn after either move; an early return above skips this.
                this.DrawGrid();
            }
            catch (Exception _ex)
            {
                GeneralEvents.Reference.LogException(Utility.GetCurrentMethodName(), _ex);
            }
        }

        /// <summary>
        /// Change Indicator Sequence
        /// </summary>
        /// <param name="clickedGraph">Clicked Graph</param>
        /// <param name="clickedLabel">Clicked Label</param>
        private void ChangeIndicatorSequence(cCanvasInfo clickedGraph, cCanvasInfo clickedLabel)
        {
            try
            {
                // The current row is saved before any change, so the caption is removed from the
                // row the graph was in.
                int _currentCanvasRow = clickedGraph.CanvasRowIndex;
                // Graphs already in the clicked label's row are left as they are.
                if (clickedGraph.CanvasRowIndex == clickedLabel.CanvasRowIndex)
                {
                    return;
                }
                // The graph takes the clicked label's ScreenOrderNo; its caption is removed, the
                // Arranged action is sent, and then the graphs are rearranged and the grid redrawn
                // in that order.
                clickedGraph.ScreenOrderNo = clickedLabel.ScreenOrderNo;
                (DicCaptionStackPanel[_currentCanvasRow] as StackPanel).Children.Remove(clickedGraph.CLabelStackPanel);
                this.StudyActionCommand(clickedGraph, StudyAction.Arranged);
                this.RearrangeGraph();
                this.DrawGrid();
            }
            catch (Exception _ex)
            {
                GeneralEvents.Reference.LogException(Utility.GetCurrentMethodName(), _ex);
            }
        }

        #endregion
    }
}
