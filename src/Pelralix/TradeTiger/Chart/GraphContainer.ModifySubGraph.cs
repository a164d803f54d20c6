/*
 * Applies the changes made in a study's settings form to one graph in graphInstContainer, given
 * the graph's name, the name of the graph it should be drawn in, whether it gets its own pane, and
 * a new caption. A compare chart first gets fresh or reread comparison data, and a TrendingOI
 * change is passed on to the generic VWAP graph. Depending on market mode and the chart property
 * setting, the method then either does a short refresh and returns early, or goes on to rebuild
 * the layout. That rebuild reassigns Intimation values, vertical change sizes, IsSpecialGraph and
 * OutputType across the graphs, and sets a moving average's ReferenceID from the graph it now sits
 * on. Every path that reaches the end posts the study again and redraws through
 * RemoveLastPriceGraph, RemoveTimeSeriesGraph, ResetRoundingLine and AdjustGraphContainerHeights,
 * and any exception is reported instead of thrown.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;
using DevExpress.Xpf.Grid;
using MC = Microsoft.Win32;
using R = Microsoft.Win32.Registry;
using Fonts = System.Drawing;
using SIND = Pelralix.TradeTiger.Indicators;
using WPF = System.Windows;
using MediaWPF = System.Windows.Media;
using SRGC = Pelralix.TradeTiger.Global;
using SRDAT = Pelralix.TradeTiger.Data;
using ST = Pelralix.TradeTiger;
using Eval = Pelralix.TradeTiger.Chart.WinFormChartConstant;
using System.Collections.Concurrent;
using ActiproSoftware.Windows.Controls.Docking;

using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Chart;
using System.Linq;

using SROST = Pelralix.TradeTiger.OrderServices;

using Pelralix.TradeTiger.Indicators;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// The method which we use to modify graph
        /// </summary>
        /// <param name="graph2BModifed">Graph2bModicfied means the graph from which we open the popup formforstudy</param>
        /// <param name="InsertAtGraphName">Insert at graph name means after which graph we insert new indicator</param>
        public void ModifySubGraph(string graph2BModifed, string InsertAtGraphName, bool isSelfGraph, string GCAPTION)
        {
            // Every failure in the body lands in the catch block at the end and is not rethrown.
            // Changes already made to graphs before the failure stay in place.
            try
            {
                // The graph is looked up by name with no existence check. Everything below assumes
                // the graph being modified is present in graphInstContainer.
                GraphDesigner Graph2bModified = graphInstContainer[graph2BModifed];

                // The base container is reached three parent levels up. If that ancestor is not a
                // GraphBaseContainer, the cast yields null and the master-line and chart-base-data
                // steps are skipped.
                GraphBaseContainer GBase = this.Parent.Parent.Parent as GraphBaseContainer;
                if (GBase != null)
                {
                    // Master lines for this study are hidden before any of its settings are
                    // reapplied. The later redraw steps rebuild the display from the new state.
                    SRCOMTOOLS.MasterLinesHelper.HideMasterLines(GBase, (IStudy)Graph2bModified.Param);
                }

                // Compare charts need the compare settings from the study form. Without them the
                // method returns here, and none of the layout work below runs.
                if (Graph2bModified.GraphType == WinFormChartConstant.GraphType.CompareChart)
                {
                    if (ofrmStudy.CompareSettings == null)
                        return;

                    // If the graph's Param is not a CompareChart, this branch does nothing. Flow
                    // continues to the general layout steps.
                    SIND.CompareChart chart = Graph2bModified.Param as SIND.CompareChart;
                    if (chart != null)
                    {
                        // A change of reference or interval needs fresh comparison data from the
                        // client. The request is made after the settings are rebuilt, and the
                        // buffer is then read with the same key.
                        if (StringTool.IsNotEqual(ofrmStudy.CompareSettings.Reference, chart.Settings.Reference)
                            || StringTool.IsNotEqual(ofrmStudy.CompareSettings.Interval, chart.Settings.Interval))
                        {
                            // A full-reload parameter object is built. It holds a new list with
                            // the container's current graphData items, plus a flag computed from
                            // the new interval and reference.
                            SRGC.CompareChartParam objUpdateCompareChart = new SRGC.CompareChartParam();
                            objUpdateCompareChart.IsRefrencePerChange = StringTool.IsRefrencePerChanged(ofrmStudy.CompareSettings.Interval, ofrmStudy.CompareSettings.Reference);
                            objUpdateCompareChart.GraphData = new List<SRGC.GraphDataItem>(graphData);
                            objUpdateCompareChart.IsFullReload = true;

                            SRGC.CompareChartParam objCompareChart = objUpdateCompareChart;
                            // The reference is passed through GetValidReference together with the
                            // new interval before the chart is updated. The chart therefore never
                            // receives a reference that has not been checked against the interval.
                            objCompareChart.CompareSettings.Reference = GetValidReference(ofrmStudy.CompareSettings.Interval, ofrmStudy.CompareSettings.Reference);

                            // UpdateChartType applies the new settings, and only then is the study
                            // data set recalculated. Doing these in the other order would
                            // recalculate against the old settings.
                            bool anyAreaAdjustment = chart.UpdateChartType(objCompareChart);
                            chart.RecalculateStudyDataSet();

                            // The key starts from this container's GraphKey. Its interval and
                            // reference are then overwritten from chart.Settings, so it carries
                            // whatever UpdateChartType left there.
                            SRGC.GraphKey compareChartGkey = StringTool.GetKeyFromGraphName(Convert.ToString(GraphKey));
                            compareChartGkey.Intreval = chart.Settings.Interval;
                            compareChartGkey.Ltp = chart.Settings.Reference;
                            AppConfig.TradeTigerClient.Ref.CreateCompareChartRequest(this, compareChartGkey, false, null);
                            // The no-data message option from the form is copied onto the chart on
                            // both the changed and unchanged paths.
                            chart.EnableNoDataAvailableMessage = ofrmStudy.EnableNoDataMessage;

                            SRDAT.ChartBuffer objChart = AppConfig.TradeTigerClient.Ref.GetChart(this, compareChartGkey);

                            // Points are restored only when the buffer has data or the feed is in
                            // Snap mode. For example, an empty buffer in another mode leaves the
                            // points already drawn untouched.
                            if (objChart.Count != 0
                                || StringTool.IsEqual(objChart.ChartMode, Constants.MarketFeedMode.Snap))
                            {
                                RestoreGraphPoints(objChart, false);
                            }
                        }
                        else
                        {
                            // With reference and interval unchanged, no new request is made. The
                            // graph is fetched again from the container, and its current settings
                            // key the existing buffer.
                            SIND.CompareChart cChart = null;
                            GraphDesigner graphToBeModified = this.graphInstContainer[graph2BModifed];
                            if (graphToBeModified != null)
                            {
                                cChart = graphToBeModified.Param as SIND.CompareChart;
                            }

                            SRGC.GraphKey compareGKey = StringTool.GetKeyFromGraphName(Convert.ToString(GraphKey));
                            compareGKey.Intreval = chart.Settings.Interval;
                            compareGKey.Ltp = chart.Settings.Reference;

                            // Only the no-data flag is refreshed here. The chart keeps its
                            // settings and data set, because neither the reference nor the
                            // interval changed.
                            cChart.EnableNoDataAvailableMessage = ofrmStudy.EnableNoDataMessage;

                            // The buffer is read with a key built from the unchanged settings, so
                            // it returns the data the chart already requested earlier.
                            SRDAT.ChartBuffer objChart = AppConfig.TradeTigerClient.Ref.GetChart(this, compareGKey);

                            if (objChart.Count != 0
                                || StringTool.IsEqual(objChart.ChartMode, Constants.MarketFeedMode.Snap))
                            {
                                RestoreGraphPoints(objChart, false);
                            }
                        }
                    }
                }
                // A TrendingOI study carries its own VWAP line toggle. That toggle is pushed onto
                // the generic VWAP traditional graph so both stay in step.
                if (StringTool.IsEqual(graph2BModifed, LocalConstants.STR_STRING_TrendingOI))
                {
                    if (graphInstContainer.ContainsKey(graph2BModifed))
                    {
                        SIND.TrendingOI toi = graphInstContainer[graph2BModifed].Param as SIND.TrendingOI;
                        if (toi != null)
                        {
                            SIND.VWAPTraditional obTraditionalForTOI = new SIND.VWAPTraditional();
                            GraphDesigner grdVWAPTradTOI = null;
                            // The scan stops at the first VWAPTraditional graph whose Param
                            // reports IsInstanceOfGenericEnumObj. Other VWAP traditional graphs
                            // are left alone.
                            foreach (KeyValuePair<string, GraphDesigner> graph in graphInstContainer)
                            {
                                if (graph.Value.GraphType == Eval.GraphType.VWAPTraditional)
                                {
                                    SIND.VWAPTraditional vp = graph.Value.Param as SIND.VWAPTraditional;
                                    if (vp != null)
                                    {
                                        if (vp.IsInstanceOfGenericEnumObj())
                                        {
                                            grdVWAPTradTOI = graph.Value;
                                            break;
                                        }
                                    }
                                }
                            }

                            // When no generic VWAP graph exists, the toggle is simply not
                            // propagated.
                            if (grdVWAPTradTOI != null)
                            {
                                // SValue is written as Constants.True or Constants.False from the
                                // boolean value of vWapLine.
                                if (Convert.ToBoolean(toi.vWapLine))
                                {
                                    grdVWAPTradTOI.SValue = Constants.True;
                                }
                                else
                                {
                                    grdVWAPTradTOI.SValue = Constants.False;
                                }
                            }
                        }
                    }
                }
                string GraphInsertedAt = GraphSummary.GetStudyShortName(this, Graph2bModified.GraphKey);
                // The graph is being edited in place, because the graph to modify and the graph to
                // insert at are the same. The branches below decide between a short refresh with
                // an early return and the full relayout further down.
                if (StringTool.IsEqual(graph2BModifed, InsertAtGraphName))
                {
                    // The path splits on whether a market mode is set at all. The no-mode path
                    // repeats the small-grid handling without reopening the study.
                    if (SRCON.CommonMethods.GetMarketMode() != null)
                    {
                        // The chart property setting names the small grid, so the small-grid graph
                        // gets special treatment below.
                        if (StringTool.IsEqual(
                                StringTool.GetName(GetChartSettingName(this, LocalConstants.STR_STRING_CHARTPROPSETTING)),
                                LocalConstants.STR_STRING_SMALLGRID
                                )
                            )
                        {
                            if (StringTool.IsEqual(graph2BModifed, LocalConstants.STR_STRING_SMALLGRID))
                            {
                                // The small-grid graph is always treated as occupying its own
                                // pane.
                                isSelfGraph = true;
                                // Only graphs that IsGraph2ProcessChart accepts are reposted and
                                // redrawn. Other small-grid graphs fall straight through to the
                                // return.
                                if (IndicatorCheck.IsGraph2ProcessChart(Graph2bModified.GraphType))
                                {
                                    IStudy graphStudy = IndicatorCheck.Graph2PostingCheck(this, (IStudy)Graph2bModified.Param, Graph2bModified);
                                    RemoveTimeSeriesGraph();
                                    RemoveLastPriceGraph();
                                    // This is the one small-grid branch that calls OpenFromStudy.
                                    // The no-market-mode branch below performs the same steps
                                    // without it.
                                    bool anyAreaAdjustment = OpenFromStudy(false, null, false, false, false);
                                    AxisVisiblity = true;
                                    ResetCRPMLines();
                                    ResetRoundingLine();
                                    AdjustGraphContainerHeights(Graph2bModified.Name, Graph2bModified.OutputType);
                                    bool isSmallGrid = StringTool.IsEqual(
                                        StringTool.GetName(GetChartSettingName(this, LocalConstants.STR_STRING_CHARTPROPSETTING)),
                                        LocalConstants.STR_STRING_SMALLGRID
                                        );
                                    // ChartBaseData is reloaded from the chart property settings
                                    // after the heights are adjusted. The base container is then
                                    // reset from it with the study.
                                    ChartBaseData = ChartPropertyXmlOperation.GetChartPropSettings(this);
                                    if (GBase != null)
                                    {
                                        ResetChartBaseData(GBase, (IStudy)Graph2bModified.Param);

                                    }

                                }
                                // Returning here skips the Intimation and OutputType rework below,
                                // so the small-grid graph keeps its current place.
                                return;
                            }
                        }
                        // In OSDD and AmiraxDD modes, an in-place edit never reaches the general
                        // layout code. Every case in this block ends in a return.
                        if (StringTool.IsEqual(Convert.ToString(SRCON.CommonMethods.GetMarketMode()), MarketMode.OSDD)
                            || StringTool.IsEqual(Convert.ToString(SRCON.CommonMethods.GetMarketMode()), MarketMode.AmiraxDD)
                            )
                        {
                            // The main chart graph (its name taken from the chart property
                            // setting) and the time series graph are left exactly as they are.
                            if (StringTool.IsEqual(graph2BModifed, StringTool.GetName(GetChartSettingName(this, LocalConstants.STR_STRING_CHARTPROPSETTING))) ||
                                StringTool.IsEqual(graph2BModifed, LocalConstants.STR_STRING_TIMESERIES))
                            {
                                return;
                            }
                            // Any other graph edited in place in these modes is treated as having
                            // its own pane. It is reposted and partly redrawn, without removing
                            // the time series graph.
                            isSelfGraph = true;
                            if (IndicatorCheck.IsGraph2ProcessChart(Graph2bModified.GraphType))
                            {
                                IStudy graphStudy = IndicatorCheck.Graph2PostingCheck(this, (IStudy)Graph2bModified.Param, Graph2bModified);
                                RemoveLastPriceGraph();
                                AxisVisiblity = true;
                                ResetRoundingLine();
                                AdjustGraphContainerHeights(Graph2bModified.Name, Graph2bModified.OutputType);
                            }
                            // Inserting into the IGSD graph clears the last selected data through
                            // ResetLastSelectedDT.
                            if (StringTool.IsEqual(InsertAtGraphName, LocalConstants.STR_STRING_IGSD))
                            {
                                ResetLastSelectedDT(null, false);
                            }
                            // Ending here keeps the graph's existing Intimation and OutputType,
                            // because only the posting and redraw above are applied.
                            return;

                        }
                    }
                    else
                    {
                        // With no market mode set, the small-grid graph follows the same steps as
                        // the market-mode small-grid branch, except for the OpenFromStudy call.
                        if (StringTool.IsEqual(
                                StringTool.GetName(GetChartSettingName(this, LocalConstants.STR_STRING_CHARTPROPSETTING)),
                                LocalConstants.STR_STRING_SMALLGRID
                                )
                            )
                        {
                            if (StringTool.IsEqual(graph2BModifed, LocalConstants.STR_STRING_SMALLGRID))
                            {
                                isSelfGraph = true;
                                if (IndicatorCheck.IsGraph2ProcessChart(Graph2bModified.GraphType))
                                {
                                    IStudy graphStudy = IndicatorCheck.Graph2PostingCheck(this, (IStudy)Graph2bModified.Param, Graph2bModified);
                                    RemoveTimeSeriesGraph();
                                    RemoveLastPriceGraph();
                                    AxisVisiblity = true;
                                    ResetCRPMLines();
                                    ResetRoundingLine();
                                    AdjustGraphContainerHeights(Graph2bModified.Name, Graph2bModified.OutputType);
                                    bool isSmallGrid = StringTool.IsEqual(
                                        StringTool.GetName(GetChartSettingName(this, LocalConstants.STR_STRING_CHARTPROPSETTING)),
                                        LocalConstants.STR_STRING_SMALLGRID
                                        );
                                    ChartBaseData = ChartPropertyXmlOperation.GetChartPropSettings(this);
                                    if (GBase != null)
                                    {
                                        ResetChartBaseData(GBase, (IStudy)Graph2bModified.Param);
                                    }
                                }
                                // Returning keeps the small-grid graph's layout values unchanged.
                                return;
                            }
                        }
                        // The main chart and time series graphs return untouched in this mode as
                        // well.
                        if (StringTool.IsEqual(graph2BModifed, StringTool.GetName(GetChartSettingName(this, LocalConstants.STR_STRING_CHARTPROPSETTING))) ||
                          StringTool.IsEqual(graph2BModifed, LocalConstants.STR_STRING_TIMESERIES))
                        {
                            return;
                        }
                        // Unlike the OSDD and AmiraxDD branch, this path does not return after
                        // posting. It goes on to the full relayout, with isSelfGraph forced to
                        // true.
                        isSelfGraph = true;
                        if (IndicatorCheck.IsGraph2ProcessChart(Graph2bModified.GraphType))
                        {
                            IStudy graphStudy = IndicatorCheck.Graph2PostingCheck(this, (IStudy)Graph2bModified.Param, Graph2bModified);
                        }
                        if (StringTool.IsEqual(InsertAtGraphName, LocalConstants.STR_STRING_IGSD))
                        {
                            ResetLastSelectedDT(null, false);
                        }
                    }
                    // This check only has an effect when a market mode other than OSDD or AmiraxDD
                    // is set. The no-mode path already returned for these two names at the check
                    // above.
                    if (StringTool.IsEqual(graph2BModifed, InsertAtGraphName))
                    {
                        if (StringTool.IsEqual(graph2BModifed, StringTool.GetName(GetChartSettingName(this, LocalConstants.STR_STRING_CHARTPROPSETTING))) ||
                            StringTool.IsEqual(graph2BModifed, LocalConstants.STR_STRING_TIMESERIES))
                        {
                            return;
                        }
                    }
                }
                // The four VWAP variants are reposted and redrawn immediately. They do not get the
                // new caption, which every other graph receives in the else branch.
                if (StringTool.IsEqual(graph2BModifed, LocalConstants.STR_STRING_VWAP_TRADITIONAL_GENERIC_SETTING)
                    || StringTool.IsEqual(graph2BModifed, LocalConstants.STR_STRING_VWAP)
                    || StringTool.IsEqual(graph2BModifed, LocalConstants.STR_STRING_VWAPOHLC)
                    || StringTool.IsEqual(graph2BModifed, LocalConstants.STR_STRING_VWAPSTDEV)
                    )
                {
                    IStudy graphStudy = IndicatorCheck.Graph2PostingCheck(this, (IStudy)Graph2bModified.Param, Graph2bModified);
                    RemoveTimeSeriesGraph();
                    RemoveLastPriceGraph();
                    AxisVisiblity = true;
                    ResetCRPMLines();
                    ResetRoundingLine();
                    AdjustGraphContainerHeights(Graph2bModified.Name, Graph2bModified.OutputType);
                }
                else
                {
                    Graph2bModified.SetGraphCaption(GCAPTION);
                }
                // The graph held its own pane before this change, so the graphs that shared that
                // pane need a new host. One of them is chosen in the pass below.
                if (Graph2bModified.IsSpecialGraph)
                {
                    string graphName = string.Empty;
                    IEnumerator inumerator = graphInstContainer.Keys.GetEnumerator();

                    while (inumerator.MoveNext())
                    {
                        // A graph qualifies only if it shares the modified graph's Intimation, has
                        // a different name, is enabled, and is not one of the
                        // depth-by-single-price, depth-by-price or Predictor graphs. The
                        // exclusions are tested on the dictionary key; the name test uses Name.
                        if (Graph2bModified.Intimation == graphInstContainer[Convert.ToString(inumerator.Current)].Intimation)
                        {
                            if (StringTool.IsNotEqual(graphInstContainer[Convert.ToString(inumerator.Current)].Name, Graph2bModified.Name))
                            {
                                if (graphInstContainer[Convert.ToString(inumerator.Current)].IsEnabled)
                                {
                                    if (!StringTool.IsEqual(Convert.ToString(inumerator.Current), LocalConstants.STR_STRING_DEPTHBYSINGLEPRICE)
                                        && (!StringTool.IsEqual(Convert.ToString(inumerator.Current), LocalConstants.STR_STRING_DEPTHBYPRICE))
                                        && (!StringTool.IsEqual(Convert.ToString(inumerator.Current), Constants.StudyType.Predictor.ToString()))
                                        )
                                    {
                                        // The first qualifying graph becomes the pane's host: it
                                        // gets an empty OutputType and IsSpecialGraph. Every later
                                        // one points its OutputType at that host. For example,
                                        // with A leaving and B and C sharing its Intimation, B
                                        // becomes host and C.OutputType becomes B's name.
                                        if (graphName.Length == 0)
                                        {
                                            graphInstContainer[Convert.ToString(inumerator.Current)].OutputType = string.Empty;
                                            graphInstContainer[Convert.ToString(inumerator.Current)].IsSpecialGraph = true;
                                            graphName = graphInstContainer[Convert.ToString(inumerator.Current)].Name;
                                        }
                                        else
                                        {
                                            graphInstContainer[Convert.ToString(inumerator.Current)].OutputType = graphName;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // No other graph shared the pane, so it is now empty. Every graph below it
                    // moves up by the modified graph's vertical change size. For example, leaving
                    // slot 3 with size 1 moves a graph at 5 to 4.
                    if (graphName.Length == 0)
                    {
                        inumerator = graphInstContainer.Keys.GetEnumerator();
                        while (inumerator.MoveNext())
                        {
                            if (graphInstContainer[Convert.ToString(inumerator.Current)].Intimation > Graph2bModified.Intimation)
                            {
                                GraphDesigner graphContainer = graphInstContainer[Convert.ToString(inumerator.Current)];
                                graphContainer.Intimation = (graphContainer.Intimation - Graph2bModified.GetVerticalChangeSize());
                            }
                        }
                    }
                }
                // This value becomes the modified graph's Intimation at the end of the layout
                // steps.
                int intCalculateDistance = 0;
                if (isSelfGraph)
                {
                    // With no insert target, a graph with its own pane goes after all the others.
                    // The position starts at 1 and adds the vertical size of every other enabled
                    // graph with its own pane. For example, other panes of sizes 2 and 1 give a
                    // position of 4.
                    if (InsertAtGraphName == null)
                    {
                        IEnumerator igEnum4About = graphInstContainer.Keys.GetEnumerator();
                        intCalculateDistance = 1;
                        while (igEnum4About.MoveNext())
                        {
                            if (graphInstContainer[Convert.ToString(igEnum4About.Current)].IsSpecialGraph)
                            {
                                if (StringTool.IsNotEqual(graphInstContainer[Convert.ToString(igEnum4About.Current)].Name, Graph2bModified.Name))
                                {
                                    if (graphInstContainer[Convert.ToString(igEnum4About.Current)].IsEnabled)
                                    {
                                        intCalculateDistance += graphInstContainer[Convert.ToString(igEnum4About.Current)].GetVerticalChangeSize();
                                    }
                                }
                            }
                        }
                        // The main chart graph takes a vertical size of 2 and any other graph
                        // takes 1. The same rule is used in the insert-at branch below.
                        Graph2bModified.SetVerticalChangeSize(StringTool.IsEqual(
                        graph2BModifed,
                        StringTool.GetName(GetChartSettingName(this, LocalConstants.STR_STRING_CHARTPROPSETTING))) ? 2 : 1);
                        GraphInsertedAt = string.Empty;
                        Graph2bModified.OutputType = GraphInsertedAt;
                    }
                    else
                    {
                        // The new pane takes the target graph's Intimation. Every graph at or past
                        // that value is shifted down by the new pane's size to make room,
                        // including the target itself. For example, inserting a size 1 pane at 2
                        // moves graphs at 2 and 3 to 3 and 4.
                        intCalculateDistance = graphInstContainer[InsertAtGraphName].Intimation;
                        Graph2bModified.SetVerticalChangeSize(StringTool.IsEqual(
                        graph2BModifed,
                        StringTool.GetName(GetChartSettingName(this, LocalConstants.STR_STRING_CHARTPROPSETTING))) ? 2 : 1);
                        GraphInsertedAt = string.Empty;
                        IEnumerator igEnum4IntimationUpdate = graphInstContainer.Keys.GetEnumerator();

                        while (igEnum4IntimationUpdate.MoveNext())
                        {
                            // The modified graph can also be shifted by this loop. Its Intimation
                            // is overwritten afterwards with the computed position.
                            if (graphInstContainer[Convert.ToString(igEnum4IntimationUpdate.Current)].Intimation >= intCalculateDistance)
                            {
                                graphInstContainer[Convert.ToString(igEnum4IntimationUpdate.Current)].Intimation =
                                graphInstContainer[Convert.ToString(igEnum4IntimationUpdate.Current)].Intimation +
                                Graph2bModified.GetVerticalChangeSize();
                            }
                        }
                    }
                }
                else
                {
                    // The graph will be drawn inside the target graph's pane, so it takes the
                    // target's Intimation.
                    intCalculateDistance = graphInstContainer[InsertAtGraphName].Intimation;

                    // Because && binds tighter than ||, this tests two cases. Either the main
                    // chart moves onto anything but the time series, or the time series moves onto
                    // anything but the main chart. In both, the moved graph takes over as host of
                    // the pane.
                    if (StringTool.IsEqual(graph2BModifed, StringTool.GetName(GetChartSettingName(this, LocalConstants.STR_STRING_CHARTPROPSETTING))) && StringTool.IsNotEqual(InsertAtGraphName, LocalConstants.STR_STRING_TIMESERIES) ||
                        StringTool.IsEqual(graph2BModifed, LocalConstants.STR_STRING_TIMESERIES) && StringTool.IsNotEqual(InsertAtGraphName, StringTool.GetName(GetChartSettingName(this, LocalConstants.STR_STRING_CHARTPROPSETTING))))
                    {
                        GraphInsertedAt = string.Empty;
                        isSelfGraph = true;
                        // The roles swap. The moved graph becomes the pane's host with the
                        // target's vertical size, and the target becomes an overlay whose
                        // OutputType names the moved graph.
                        Graph2bModified.IsSpecialGraph = true;
                        graphInstContainer[InsertAtGraphName].IsSpecialGraph = false;
                        graphInstContainer[InsertAtGraphName].OutputType = graph2BModifed;
                        Graph2bModified.SetVerticalChangeSize(graphInstContainer[InsertAtGraphName].GetVerticalChangeSize());
                        IEnumerator inEnum = graphInstContainer.Keys.GetEnumerator();
                        while (inEnum.MoveNext())
                        {
                            // Overlays whose study short name equals the old host's name are
                            // redirected to the new host. Graphs with their own pane are not
                            // touched.
                            string graph2BModifedInIGEn = GraphSummary.GetStudyShortName(this, graphInstContainer[Convert.ToString(inEnum.Current)].GraphKey);
                            if (!graphInstContainer[Convert.ToString(inEnum.Current)].IsSpecialGraph)
                            {
                                if (StringTool.IsEqual(graph2BModifedInIGEn, InsertAtGraphName))
                                {
                                    graphInstContainer[Convert.ToString(inEnum.Current)].OutputType = graph2BModifed;
                                }
                            }
                        }
                    }
                    else
                    {
                        // This is a plain overlay. It records the target as its host and takes the
                        // target's vertical size, so both span the same pane.
                        GraphInsertedAt = InsertAtGraphName;
                        Graph2bModified.OutputType = GraphInsertedAt;
                        Graph2bModified.SetVerticalChangeSize(isSelfGraph ? 1 : 
                            graphInstContainer[InsertAtGraphName].GetVerticalChangeSize());
                    }
                    // Area adjustment and the below flag are inherited from the host only when the
                    // host has them set. This code never clears flags the graph already carries.
                    if (graphInstContainer[InsertAtGraphName].isAreaAdjusted)
                    {
                        Graph2bModified.isAreaAdjusted = true;
                        if (graphInstContainer[InsertAtGraphName].isBelowGr)
                        {
                            Graph2bModified.isBelowGr = true;
                        }
                    }
                }
                // Every path that gets this far sets the final Intimation here, overriding any
                // shift applied to the graph in the loops above.
                Graph2bModified.Intimation = intCalculateDistance;
                IEnumerator igEnumAppend = graphInstContainer.Keys.GetEnumerator();

                while (igEnumAppend.MoveNext())
                {
                    // Only the first graph keyed as depth-by-price or Predictor is affected,
                    // because of the break. It loses its own pane and is placed at the main chart
                    // graph's Intimation, which must exist under that name.
                    if (StringTool.IsEqual(Convert.ToString(igEnumAppend.Current), LocalConstants.STR_STRING_DEPTHBYPRICE) || StringTool.IsEqual(Convert.ToString(igEnumAppend.Current), Constants.StudyType.Predictor.ToString()))
                    {
                        graphInstContainer[Convert.ToString(igEnumAppend.Current)].IsSpecialGraph = false;
                        graphInstContainer[Convert.ToString(igEnumAppend.Current)].Intimation =
                            graphInstContainer[StringTool.GetName(GetChartSettingName(this, LocalConstants.STR_STRING_CHARTPROPSETTING))].Intimation;
                        break;
                    }
                }
                // The pane flag follows the final isSelfGraph value, which the swap case above may
                // have set to true. A graph with its own pane always ends with an empty
                // OutputType.
                Graph2bModified.IsSpecialGraph = isSelfGraph;
                if (isSelfGraph)
                {
                    Graph2bModified.OutputType = string.Empty;
                }
                if (StringTool.IsEqual(Graph2bModified.Name, LocalConstants.STR_STRING_SAME_WINDOW_GRAPH))
                {
                    // The graphs are collected from the container by equal Intimation, so the
                    // modified graph itself can be among them. The first entry receives its
                    // vertical size, area flags and height change.
                    List<GraphDesigner> noOfOpenedIndicator = graphInstContainer.Values.Where(n => n.Intimation == Graph2bModified.Intimation).ToList();
                    if (noOfOpenedIndicator.Count >= 1)
                    {
                        noOfOpenedIndicator[0].Intimation = Graph2bModified.Intimation;
                        noOfOpenedIndicator[0].SetVerticalChangeSize(Graph2bModified.GetVerticalChangeSize());
                        noOfOpenedIndicator[0].isAreaAdjusted = Graph2bModified.isAreaAdjusted;
                        noOfOpenedIndicator[0].changeInHeight = Graph2bModified.changeInHeight;
                        noOfOpenedIndicator[0].isBelowGr = Graph2bModified.isBelowGr;
                    }
                }
                // For process-chart graphs, a moving average's ReferenceID and the input combo are
                // settled here according to the host graph. The study is posted only afterwards.
                string movingAvgClickedFrom = string.Empty;
                if (IndicatorCheck.IsGraph2ProcessChart(Graph2bModified.GraphType))
                {
                    // Moving average drawn on the time series graph.
                    if (StringTool.IsEqual(GraphInsertedAt, LocalConstants.STR_STRING_TIMESERIES)
                        && StringTool.IsEqual(graph2BModifed, LocalConstants.STR_STRING_MOVING_AVERAGE))
                    {
                        // In AmiraxDD, an input other than IGSD or market watch is switched to
                        // IGSD after a message. The message gets the input name split into a
                        // capitalised first letter and the rest; for example "chart" is shown as
                        // "C" and "hart".
                        if (StringTool.IsEqual(Convert.ToString(SRCON.CommonMethods.GetMarketMode()), MarketMode.AmiraxDD)
                            && StringTool.IsNotEqual(((MovingAverage)Graph2bModified.Param).ReferenceID, SRCON.MarketWatchPgTag.IGSD)
                            && StringTool.IsNotEqual(((MovingAverage)Graph2bModified.Param).ReferenceID, SRCON.MarketWatchPgTag.MARKETWATCH))
                        {
                            movingAvgClickedFrom = ((MovingAverage)Graph2bModified.Param).ReferenceID;
                            string movingsalert = movingAvgClickedFrom.Substring(0, 1).ToUpper();
                            Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult result = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show(string.Format(
                                StockUpdateMessageHelper.SwitchedClickedFromToIGSDIG, movingAvgClickedFrom.Substring(0, 1).ToUpper(), movingAvgClickedFrom.Substring(1), StockUpdateMessageHelper.SwitchedAutomatically));
                            ((MovingAverage)Graph2bModified.Param).ReferenceID = SRCON.MarketWatchPgTag.IGSD;
                            AssignValueByIndex(this.ofrmStudy.cmbInput, LocalConstants.STR_STRING_IGSD_INPUT);
                        }
                        else if (StringTool.IsEqual(Convert.ToString(SRCON.CommonMethods.GetMarketMode()), MarketMode.AmiraxDD)
                            && StringTool.IsNotEqual(ofrmStudy.currentSelectedInput, ofrmStudy.LastSelectedInput))
                        {
                            ((MovingAverage)Graph2bModified.Param).ReferenceID = ofrmStudy.currentSelectedInput;
                            // In AmiraxDD, a changed selection is taken as the new ReferenceID. An
                            // IGSD input reattaches the average to the time series graph and its
                            // Intimation when present. A market watch input reattaches it to the
                            // market watch graph, and any other input becomes the OutputType
                            // directly.
                            AssignValueByIndex(this.ofrmStudy.cmbInput, ofrmStudy.currentSelectedInput);
                            if (StringTool.IsEqual(ofrmStudy.currentSelectedInput, SRCON.MarketWatchPgTag.IGSD))
                            {
                                if (graphInstContainer.ContainsKey(LocalConstants.STR_STRING_TIMESERIES))
                                {
                                    Graph2bModified.OutputType = LocalConstants.STR_STRING_TIMESERIES;
                                    Graph2bModified.Intimation = graphInstContainer[LocalConstants.STR_STRING_TIMESERIES].Intimation;
                                }
                            }
                            else if (StringTool.IsEqual(ofrmStudy.currentSelectedInput, SRCON.MarketWatchPgTag.MARKETWATCH))
                            {
                                if (graphInstContainer.ContainsKey(LocalConstants.STR_STRING_MARKETWATCH))
                                {
                                    Graph2bModified.Intimation = graphInstContainer[LocalConstants.STR_STRING_MARKETWATCH].Intimation;
                                    Graph2bModified.OutputType = LocalConstants.STR_STRING_MARKETWATCH;
                                }
                            }
                            else
                            {
                                Graph2bModified.OutputType = ofrmStudy.currentSelectedInput;
                            }
                        }
                        else
                        {
                            ((MovingAverage)Graph2bModified.Param).ReferenceID = SRCON.MarketWatchPgTag.IGSD;
                            // Outside the cases above, the average on the time series graph falls
                            // back to the IGSD input.
                            AssignValueByIndex(this.ofrmStudy.cmbInput, LocalConstants.STR_STRING_IGSD_INPUT);
                        }
                    }
                    else if (StringTool.IsEqual(StringTool.GetRight(GraphInsertedAt), SRCON.MarketWatchPgTag.MARKETWATCH)
                        && StringTool.IsEqual(graph2BModifed, LocalConstants.STR_STRING_MOVING_AVERAGE))
                    {
                        // Moving average drawn on market watch, detected by comparing the right
                        // part of the host name with the market watch tag. As on the time series
                        // path, a foreign input in AmiraxDD is switched after a message.
                        if (StringTool.IsEqual(Convert.ToString(SRCON.CommonMethods.GetMarketMode()), MarketMode.AmiraxDD)
                            && StringTool.IsNotEqual(((MovingAverage)Graph2bModified.Param).ReferenceID, SRCON.MarketWatchPgTag.IGSD)
                            && StringTool.IsNotEqual(((MovingAverage)Graph2bModified.Param).ReferenceID, SRCON.MarketWatchPgTag.MARKETWATCH))
                        {
                            movingAvgClickedFrom = ((MovingAverage)Graph2bModified.Param).ReferenceID;
                            string movingsalert = movingAvgClickedFrom.Substring(0, 1).ToUpper();
                            Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult result = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show(string.Format(
                                StockUpdateMessageHelper.SwitchedClickedFromToIGSDIG, movingAvgClickedFrom.Substring(0, 1).ToUpper(), movingAvgClickedFrom.Substring(1), StockUpdateMessageHelper.SwitchedAutomatically));
                            // The market watch graph's Intimation is read without a ContainsKey
                            // check here, unlike the selection branch below.
                            Graph2bModified.Intimation = graphInstContainer[LocalConstants.STR_STRING_MARKETWATCH].Intimation;
                            ((MovingAverage)Graph2bModified.Param).ReferenceID = SRCON.MarketWatchPgTag.MARKETWATCH;
                            AssignValueByIndex(this.ofrmStudy.cmbInput, LocalConstants.STR_STRING_MARKETWATCH);
                        }
                        else if (StringTool.IsEqual(Convert.ToString(SRCON.CommonMethods.GetMarketMode()), MarketMode.AmiraxDD)
                            && StringTool.IsNotEqual(ofrmStudy.currentSelectedInput, ofrmStudy.LastSelectedInput))
                        {
                            ((MovingAverage)Graph2bModified.Param).ReferenceID = ofrmStudy.currentSelectedInput;
                            AssignValueByIndex(this.ofrmStudy.cmbInput, ofrmStudy.currentSelectedInput);
                            // OutputType is set to the current selection first. It is then
                            // replaced by the time series or market watch graph name when the
                            // selection is one of those and that graph exists.
                            Graph2bModified.OutputType = ofrmStudy.currentSelectedInput;
                            if (StringTool.IsEqual(ofrmStudy.currentSelectedInput, SRCON.MarketWatchPgTag.IGSD))
                            {
                                if (graphInstContainer.ContainsKey(LocalConstants.STR_STRING_TIMESERIES))
                                {
                                    Graph2bModified.OutputType = LocalConstants.STR_STRING_TIMESERIES;
                                    Graph2bModified.Intimation = graphInstContainer[LocalConstants.STR_STRING_TIMESERIES].Intimation;
                                }
                            }
                            else if (StringTool.IsEqual(ofrmStudy.currentSelectedInput, SRCON.MarketWatchPgTag.MARKETWATCH))
                            {
                                if (graphInstContainer.ContainsKey(LocalConstants.STR_STRING_MARKETWATCH))
                                {
                                    Graph2bModified.OutputType = LocalConstants.STR_STRING_MARKETWATCH;
                                    Graph2bModified.Intimation = graphInstContainer[LocalConstants.STR_STRING_MARKETWATCH].Intimation;
                                }
                            }
                            else
                            {
                                Graph2bModified.OutputType = ofrmStudy.currentSelectedInput;
                            }
                        }
                        else
                        {
                            ((MovingAverage)Graph2bModified.Param).ReferenceID = SRCON.MarketWatchPgTag.MARKETWATCH;
                            // Outside the cases above, an average on market watch falls back to
                            // the market watch input.
                            AssignValueByIndex(this.ofrmStudy.cmbInput, SRCON.MarketWatchPgTag.MARKETWATCH);
                        }
                    }
                    else if (StringTool.IsEqual(GraphInsertedAt, StringTool.GetName(GetChartSettingName(this, LocalConstants.STR_STRING_CHARTPROPSETTING))))
                    {
                        // A moving average moved onto the main chart while its input is still
                        // IGSD.
                        if (StringTool.IsEqual(graph2BModifed, LocalConstants.STR_STRING_MOVING_AVERAGE)
                            && StringTool.IsEqual(((MovingAverage)Graph2bModified.Param).ReferenceID, SRCON.MarketWatchPgTag.IGSD)
                            && StringTool.IsNotEqual(((MovingAverage)Graph2bModified.Param).ReferenceID, SRCON.MarketWatchPgTag.MARKETWATCH))
                        {
                            // In AmiraxDD a message is shown and the last selected input is
                            // restored. Otherwise, by operator precedence, the input is cleared
                            // when the current selection is IGSD, or is market watch with a last
                            // selection of IGSD or null. In every other case it takes the current
                            // selection.
                            if (StringTool.IsEqual(Convert.ToString(SRCON.CommonMethods.GetMarketMode()), MarketMode.AmiraxDD))
                            {
                                Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult result = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show(StockUpdateMessageHelper.MovingAverageIGSDToChart);
                                ((MovingAverage)Graph2bModified.Param).ReferenceID = ofrmStudy.LastSelectedInput;
                            }
                            else if (StringTool.IsEqual(ofrmStudy.currentSelectedInput, SRCON.MarketWatchPgTag.IGSD) || StringTool.IsEqual(ofrmStudy.currentSelectedInput, SRCON.MarketWatchPgTag.MARKETWATCH) &&
                                (StringTool.IsEqual(ofrmStudy.LastSelectedInput, SRCON.MarketWatchPgTag.IGSD) || ofrmStudy.LastSelectedInput == null))
                            {
                                ((MovingAverage)Graph2bModified.Param).ReferenceID = LocalConstants.STR_EMPTY_STRING;
                            }
                            else
                            {
                                ((MovingAverage)Graph2bModified.Param).ReferenceID = ofrmStudy.currentSelectedInput;
                            }
                        }
                        else if (StringTool.IsEqual(graph2BModifed, LocalConstants.STR_STRING_MOVING_AVERAGE))
                        {
                            // The same handling is applied when an average whose input is market
                            // watch is moved onto the main chart.
                            if (StringTool.IsEqual(((MovingAverage)Graph2bModified.Param).ReferenceID, SRCON.MarketWatchPgTag.MARKETWATCH))
                            {
                                // In AmiraxDD the last selected input is restored after a message.
                                // Otherwise the input is cleared when the current selection is
                                // market watch, or is IGSD with a last selection that is market
                                // watch, IGSD or null. Otherwise it takes the current selection.
                                if (StringTool.IsEqual(Convert.ToString(SRCON.CommonMethods.GetMarketMode()), MarketMode.AmiraxDD))
                                {
                                    Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult result = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show(StockUpdateMessageHelper.MovingAverageMarketWatchToChart
                                        );
                                    ((MovingAverage)Graph2bModified.Param).ReferenceID = ofrmStudy.LastSelectedInput;
                                }
                                else if (StringTool.IsEqual(ofrmStudy.currentSelectedInput, SRCON.MarketWatchPgTag.MARKETWATCH) || StringTool.IsEqual(ofrmStudy.currentSelectedInput, SRCON.MarketWatchPgTag.IGSD) &&
                                    (StringTool.IsEqual(ofrmStudy.LastSelectedInput, SRCON.MarketWatchPgTag.MARKETWATCH) || StringTool.IsEqual(ofrmStudy.LastSelectedInput, SRCON.MarketWatchPgTag.IGSD) || ofrmStudy.LastSelectedInput == null))
                                {
                                    ((MovingAverage)Graph2bModified.Param).ReferenceID = LocalConstants.STR_EMPTY_STRING;
                                }
                                else
                                {
                                    ((MovingAverage)Graph2bModified.Param).ReferenceID = ofrmStudy.currentSelectedInput;
                                }
                            }
                        }
                    }
                    // Posting happens only after ReferenceID, OutputType and Intimation have been
                    // settled by the branches above.
                    IStudy graphStudy = IndicatorCheck.Graph2PostingCheck(this, (IStudy)Graph2bModified.Param, Graph2bModified);
                }
                // As on the early-return paths, inserting into the IGSD graph clears the last
                // selected data.
                if (StringTool.IsEqual(InsertAtGraphName, LocalConstants.STR_STRING_IGSD))
                {
                    ResetLastSelectedDT(null, false);
                }
                // The indicator graphs are reset when area adjustment is flagged, before the final
                // redraw.
                if (anyAreaAdjustment)
                {
                    ResetGraphsInIndi();
                }
                // The final redraw runs after all layout values are set.
                // AdjustGraphContainerHeights receives the graph's name and its final OutputType,
                // which is empty when the graph has its own pane.
                RemoveLastPriceGraph();
                AxisVisiblity = true;
                RemoveTimeSeriesGraph();
                ResetRoundingLine();
                AdjustGraphContainerHeights(Graph2bModified.Name, Graph2bModified.OutputType);
            }
            catch (Exception exGraphContainerModifySubGraph)
            {
                // The report is the STR_STRING_GC_02 prefix followed by the exception message and
                // stack trace. The exception is not rethrown, so the caller sees a normal return.
                RemarkAboutErrorLocation(GeneralEvents.Reference, this, LocalConstants.STR_STRING_GC_02 + ExceptionTool.GetMessage(exGraphContainerModifySubGraph) + ExceptionTool.GetStackTrace(exGraphContainerModifySubGraph));
            }
        }
    }
}
