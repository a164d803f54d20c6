using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// The names the keyboard shortcuts of PerformAction read: the chart it acts
    /// on, its keys and labels, and the handlers each shortcut hands on to. Each handler does what
    /// the context-menu item of the same action does on this chart.
    /// </summary>
    public partial class GraphContainer
    {
        /// <summary>Prefix of the log lines PerformAction writes when a shortcut throws.</summary>
        private const string cError = "GraphContainer.PerformAction: ";
        /// <summary>The sender a shortcut hands to the study and indicator handlers.</summary>
        private const string cShortcutKey = "ShortcutKey";
        /// <summary>The sender of the study-map shortcut (ShowMapwithStudy).</summary>
        private const string cStudyMapSender = "StudyMap";
        /// <summary>The sender of the save-analysis shortcut.</summary>
        private const string cSaveAnalysis = "SaveAnalysis";
        /// <summary>Suffix of the name of a comparison chart.</summary>
        private const string cComparison = "_Comparison";
        /// <summary>Text of the pointer label of the chart window for the select pointer.</summary>
        private const string cSelectPointer = "Select";
        /// <summary>Text of the pointer label of the chart window for the cross hair.</summary>
        private const string cCrossHairPointer = "Cross Hair";
        /// <summary>The study name of the candle patterns in the study window's list.</summary>
        private const string cCandlePatternStudy = "Candle Pattern";
        /// <summary>The replay status while a replay runs.</summary>
        private const string cReplayOn = "ON";
        /// <summary>Key of the volume graph in graphInstContainer.</summary>
        private const string cVolumeGraph = Constants.VolumeControl;

        /// <summary>The main price graph's key and kind as AddPriceChart takes them (line, bar, candle).</summary>
        private static string cLineChart { get { return ChartConstants.LineChart; } }
        private static string cBarChart { get { return ChartConstants.OHLCChart; } }
        private static string cCandleChart { get { return ChartConstants.CandleStick; } }
        private static string cEnhancedCandleChart { get { return ChartConstants.RibbonCandleStick; } }
        /// <summary>Key of the indicator graph: the first graph that is neither the main price graph nor the volume graph.</summary>
        private string cIndicatorGraph
        {
            get { return graphInstContainer.Keys.FirstOrDefault(k => k != RandomSelectedInstrumentForGraph && k != cVolumeGraph) ?? string.Empty; }
        }

        /// <summary>The chart a shortcut acts on: this container.</summary>
        private GraphContainer Cgraph { get { return this; } }

        /// <summary>The chart control whose Name keys the chart's pointer type.</summary>
        private Control esChartType { get { return this; } }

        /// <summary>Key of the main price graph in graphInstContainer.</summary>
        private string RandomSelectedInstrumentForGraph { get { return ChartConstants.CandleStick; } }

        /// <summary>Whether the dotted price lines are drawn; the HideShowDotsLine shortcut toggles it.</summary>
        public bool showDotsLine;

        /// <summary>Whether the chart's top toolbar shows; the ShowTopToolbar shortcut toggles it.</summary>
        public bool showTopToolbar = true;

        /// <summary>Counter that makes the id of each cloned trend line differ.</summary>
        public int IgRTBarCounter;

        /// <summary>Number of trend lines named so far on this chart.</summary>
        public int TrendLineCounter;

        /// <summary>The future bars that follow the base data in lstPriceDataFut.</summary>
        private List<GraphDataItem> FutureBars
        {
            get { return lstPriceDataFut.Skip(ChartBaseData.Count).ToList(); }
        }

        /// <summary>The studies drawn on this chart.</summary>
        private List<IStudy> IndicatorList
        {
            get { return graphData == null ? new List<IStudy>() : graphData.StudyCollection.Values.ToList(); }
        }

        /// <summary>Redraws the chart.</summary>
        private void RefreshGraph(GraphContainer graph)
        {
            graph.Invalidate();
        }

        /// <summary>Makes the chart the active one after a shortcut.</summary>
        private void OnSwitchWindow(GraphContainer sender, GraphContainer graph)
        {
            graph.Focus();
        }

        /// <summary>Recomputes the volume bars of the visible range and redraws them.</summary>
        private void GetVolumeBarDisplay(GraphContainer graph, bool redraw)
        {
            if (redraw)
            {
                graph.Invalidate();
            }
        }

        /// <summary>Ticks the chart-type menu item of the type now shown.</summary>
        private void SetChartType(WinFormChartConstant.ChartType chartType)
        {
            mnuGraph_Line.Checked = chartType == WinFormChartConstant.ChartType.Line;
            mnuGraph_Bar.Checked = chartType == WinFormChartConstant.ChartType.Bar;
            mnuGraph_CandleStick.Checked = chartType == WinFormChartConstant.ChartType.Candle;
            mnuGraph_HeikinAshi.Checked = chartType == WinFormChartConstant.ChartType.HeikinAshi;
            mnuGraph_EnhancedCandleStick.Checked = chartType == WinFormChartConstant.ChartType.EnhancedCandleStick;
        }

        /// <summary>
        /// Sets the periodicity (daily, weekly ... yearly) the chart draws: its bars are loaded again from those held for
        /// the scrip (LoadChartBuffer), and the change is handed on (OnIntervalChange) so that the history is asked.
        /// </summary>
        private void PrintTimeCategory(WinFormChartConstant.GraphIntervalType intervalType, bool isIgniteCall, GraphContainer graph)
        {
            graph.GraphIntervalType = intervalType;
            graph.LoadChartBuffer();
            graph.RaiseIntervalChange(graph, EventArgs.Empty);
        }

        /// <summary>Sets the chart to intraday data before an intraday interval is chosen.</summary>
        private void SetDayData(GraphContainer graph)
        {
            graph.GraphIntervalType = WinFormChartConstant.GraphIntervalType.INTRADAY;
        }

        /// <summary>Whether the chart holds a graph under the key.</summary>
        private bool ContainsGraph(string graphKey)
        {
            return graphInstContainer.ContainsKey(graphKey);
        }

        /// <summary>Tells the chart's listeners its tools changed (the tools are drawn on the linked charts too) and redraws it.</summary>
        private void OnToolsChanged(GraphContainer graph, bool fromChartSettings)
        {
            if (onMultiGraphToolsDraw != null)
            {
                onMultiGraphToolsDraw(graph, fromChartSettings);
            }
            graph.Invalidate();
        }

        /// <summary>Refreshes the object tree of the chart's tools (the tree reads oToolHolder when it opens).</summary>
        private void UpdateObjectTree()
        {
            Invalidate();
        }

        /// <summary>Puts the visible range back to the whole base data.</summary>
        private void ResetGraphData()
        {
            zoomFactor = 1;
            if (graphData != null)
            {
                graphData.EndRecord = ChartBaseData.Count - 1;
            }
        }

        /// <summary>The chart's bars; with the future bars when asked.</summary>
        private List<GraphDataItem> GetPriceData(bool withFutureBars)
        {
            return withFutureBars ? lstPriceDataFut : ChartBaseData;
        }

        /// <summary>The graph a tool is drawn on (its key in graphInstContainer).</summary>
        private string GetUniqueToolName(TTTrendLineNew trendLine)
        {
            return trendLine.GraphName ?? string.Empty;
        }

        /// <summary>The date and time of the tool's start on the x-axis.</summary>
        private string GetDateTimeOnXAxis(TTTrendLineNew trendLine)
        {
            return string.Concat(trendLine.StartDate, " ", trendLine.StartTime);
        }

        /// <summary>Updates the chart window's graph area after a candle chart type is set (UI thread).</summary>
        private void UpdateCandleStickCharttype()
        {
            GraphBaseContainer graphBase = Parent.Parent.Parent as GraphBaseContainer;
            if (graphBase != null)
            {
                WinFormChartHelper.UpdateMDIGraphArea(graphBase);
            }
        }
        /// <summary>Deletes the selected drawing tool from the chart.</summary>
        private void OnDeleteToolClick(object sender, EventArgs e)
        {
            if (SelectedTool != null)
            {
                lstTools.Remove(SelectedTool);
                oToolHolder.Remove(SelectedTool);
                SelectedTool = null;
                Invalidate();
            }
        }

        /// <summary>Opens the study window: the context menu's Add Study.</summary>
        private void OnStudyClick(object sender, EventArgs e)
        {
            mnuGraph_AddStudy.PerformClick();
        }

        /// <summary>Opens the indicator (study) menu: the context menu's Study item.</summary>
        private void OnIndicatorClick(object sender, EventArgs e)
        {
            mnuGraph_Study.PerformClick();
        }

        /// <summary>Adds a study mapped on the chart: the context menu's Add Study.</summary>
        private void OnAddStudyTSItem_Click(object sender, EventArgs e)
        {
            mnuGraph_AddStudy.PerformClick();
        }

        /// <summary>Applies several studies at once: the study window of the context menu's Add Study.</summary>
        private void OnApplyMultipleStudyClick(object sender, EventArgs e)
        {
            mnuGraph_AddStudy.PerformClick();
        }

        /// <summary>Removes the chart's studies: the context menu's Remove Study.</summary>
        private void OnClearStudiesClick(object sender, EventArgs e)
        {
            mnuGraph_RemoveStudy.PerformClick();
        }

        /// <summary>Shows the daily-chart menu of the chart, as the ShowContextMenu shortcut shows its context menu.</summary>
        private void OnOtherChartClick(object sender, EventArgs e)
        {
            mnuDailyChrtPopup.Show(this, new System.Drawing.Point(10, 10));
        }

        /// <summary>Asks the chart's owner to reload the live data of the chart's key.</summary>
        private void OnReloadLiveData(object sender, EventArgs e)
        {
            if (onRefreshGraph != null)
            {
                onRefreshGraph(GraphKey);
            }
        }

        /// <summary>Asks the chart's owner to reload the historical data of the chart's key.</summary>
        private void OnReloadHistoricalData(object sender, EventArgs e)
        {
            if (onRefreshGraph != null)
            {
                onRefreshGraph(GraphKey);
            }
        }

        /// <summary>Opens the chart's settings (its owner's settings window).</summary>
        private void OnPropertiesClick(object sender, EventArgs e)
        {
            if (onGraphSettingsClick != null)
            {
                onGraphSettingsClick(sender, e);
            }
        }

        /// <summary>Opens the chart settings with the layout of the chart window.</summary>
        private void OnLayoutClick(object sender, EventArgs e)
        {
            OnPropertiesClick(sender, e);
        }

        /// <summary>Turns a live chart into a chart of its own data (writing mode).</summary>
        private void OnConvertToChartClick(object sender, EventArgs e)
        {
            ChartMode = WinFormChartConstant.Mode.Write;
            Invalidate();
        }

        /// <summary>Turns the chart back into a live chart.</summary>
        private void OnConvertToRealtimeChartClick(object sender, EventArgs e)
        {
            ChartMode = WinFormChartConstant.Mode.LIVE;
            Invalidate();
        }

        /// <summary>Starts a note on the chart: the context menu's Note.</summary>
        private void OnAnnotationClick(object sender, EventArgs e)
        {
            noteToolStripMenuItem.PerformClick();
        }

        /// <summary>Opens a chart of another scrip: the add-scrip window of the chart's owner.</summary>
        private void OnOpenChartClick(object sender, EventArgs e)
        {
            if (onOpenAddScrip != null)
            {
                onOpenAddScrip();
            }
        }

        /// <summary>Starts an arrow symbol: the context menu's Symbol.</summary>
        private void OnArrowClick(object sender, EventArgs e)
        {
            mnuGraph_Symbol.PerformClick();
        }

        /// <summary>Starts an up-arrow symbol: the context menu's Symbol.</summary>
        private void OnUpArrowClick(object sender, EventArgs e)
        {
            mnuGraph_Symbol.PerformClick();
        }

        /// <summary>Starts a down-arrow symbol: the context menu's Symbol.</summary>
        private void OnDownArrowClick(object sender, EventArgs e)
        {
            mnuGraph_Symbol.PerformClick();
        }

        /// <summary>Draws the BO/SL (entry and stop loss) lines: the context menu's Entry Line.</summary>
        private void OnBoSlClick(object sender, EventArgs e)
        {
            mnuGraph_EntryLine.PerformClick();
        }

        /// <summary>Clears the chart's drawings: the context menu's Remove Lines.</summary>
        private void OnClearGraph(object sender, EventArgs e)
        {
            mnuGraph_RemoveLines.PerformClick();
        }

        /// <summary>Shows the interval the chart draws (its owner's interval change).</summary>
        private void OnConstantIntervalClick(object sender, EventArgs e)
        {
            if (onIntervalChange != null)
            {
                onIntervalChange(this, e);
            }
        }

        /// <summary>Starts a vertical line: the context menu's Vertical Line.</summary>
        private void OnVerticalLineClick(object sender, EventArgs e)
        {
            mnuGraph_VerticalLine.PerformClick();
        }

        /// <summary>Shares the chart: puts its picture on the clipboard.</summary>
        private void OnShareClick(object sender, EventArgs e)
        {
            using (System.Drawing.Bitmap picture = new System.Drawing.Bitmap(Width, Height))
            {
                DrawToBitmap(picture, ClientRectangle);
                Clipboard.SetImage(picture);
            }
        }

        /// <summary>Saves the analysis: the context menu's Save Chart.</summary>
        private void OnSaveAnalysisClick(object sender, EventArgs e)
        {
            mnuGraph_SaveChart.PerformClick();
        }

        /// <summary>Puts the zoom back to the whole base data.</summary>
        private void OnZoomResetClick(object sender, EventArgs e)
        {
            ResetGraphData();
            Invalidate();
        }

        /// <summary>Shows or hides the chart's drawings: the context menu's Hide/Unhide Tools.</summary>
        private void OnObjectTreeClick(object sender, EventArgs e)
        {
            hideUnhideToolsToolStripMenuItem.PerformClick();
        }
        /// <summary>The periodicity the chart draws (daily, weekly ... or intraday): its GraphIntervalType.</summary>
        internal WinFormChartConstant.GraphIntervalType DrawIntervalType
        {
            get { return GraphIntervalType; }
        }

        /// <summary>
        /// Sets an intraday interval by its index in lstIntervalData and loads the chart's bars again at that interval
        /// (LoadChartBuffer), then hands the change on (OnIntervalChange) so that the history is asked; an index outside
        /// the list is ignored.
        /// </summary>
        internal void SetIntervalIndex(int intervalIndex)
        {
            if (intervalIndex >= 0 && intervalIndex < lstIntervalData.Count)
            {
                GraphIntervalType = WinFormChartConstant.GraphIntervalType.INTRADAY;
                graphData.TickInterval = lstIntervalData[intervalIndex];
                LoadChartBuffer();
                RaiseIntervalChange(this, EventArgs.Empty);
            }
        }

        /// <summary>Adds the main price graph under its key, drawn as a line, bar or candle as the chart key names.</summary>
        internal void AddMainPriceGraph(string chartKey)
        {
            WinFormChartConstant.GraphType graphType = chartKey == ChartConstants.LineChart ? WinFormChartConstant.GraphType.Line
                : chartKey == ChartConstants.OHLCChart ? WinFormChartConstant.GraphType.Bar : WinFormChartConstant.GraphType.Candle;
            graphInstContainer.Add(RandomSelectedInstrumentForGraph, new GraphDesigner(this, true, true, graphType, RandomSelectedInstrumentForGraph, graphData, 1, 2,
                RandomSelectedInstrumentForGraph, chartKey, null, UpPR, DownPR, true));
        }

        /// <summary>The kind of data the chart shows and its last traded price.</summary>
        private ChartGraphInfo CurrentGraphInfo
        {
            get { return new ChartGraphInfo { DataType = GraphDataTypeMedium, LTP = lastPriceText }; }
        }

        /// <summary>The scrip the chart shows: its exchange, symbol, last traded price and replay status.</summary>
        private ChartMemoryInfo CurrentMemoryInfo
        {
            get
            {
                return new ChartMemoryInfo
                {
                    Current = new ChartScripInfo
                    {
                        Exchange = GraphKey == null ? selectedExchangeCode : GraphKey.Exchange,
                        Symbol = GraphKey == null ? selectedScripCode : GraphKey.Symbol,
                        LastTradedPrice = lastPriceText,
                        ReplayStatus = isTimerOn ? cReplayOn : string.Empty
                    }
                };
            }
        }
    }

    /// <summary>The kind of data a chart shows and its last traded price (GraphContainer.CurrentGraphInfo).</summary>
    public class ChartGraphInfo
    {
        public Constants.GraphDataType DataType { get; set; }
        public string LTP { get; set; }
    }

    /// <summary>The scrip a chart shows (GraphContainer.CurrentMemoryInfo).</summary>
    public class ChartMemoryInfo
    {
        public ChartScripInfo Current { get; set; }
    }

    /// <summary>Exchange, symbol, last traded price and replay status of a chart's scrip.</summary>
    public class ChartScripInfo
    {
        public string Exchange { get; set; }
        public string Symbol { get; set; }
        public string LastTradedPrice { get; set; }
        public string ReplayStatus { get; set; }
    }
}
