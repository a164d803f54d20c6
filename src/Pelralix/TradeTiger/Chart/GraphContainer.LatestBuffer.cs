/*
 * Routes each incoming chart buffer of live or retrieved price data to the part of the chart it
 * belongs to: comparison overlays for other instruments, the main series when the key matches
 * exactly, Renko recalculation for tick buffers of the same instrument, or the X-scale buffer.
 * prGetLastestBuffer is the entry point and calls prAddLatestDataFromBuffer, which adds only the
 * newest queued item to matching comparison charts and to the main series. Both share the designer
 * map graphInstContainer, where the entry under "33591" is handled as the Renko chart. Both also
 * repaint through the same sequence of designer paint, shared property refresh, sub-chart refresh
 * and scale update. Work that touches controls is moved onto the UI thread with Invoke or
 * BeginInvoke when the caller is on another thread, and failures are caught and written to the
 * general event log instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.Subcription;
using Pelralix.TradeTiger.Global.UserActivity;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
    {
        #region Internal Methods
        /// <summary>
        /// Dispatches one buffer by comparing its key with this chart's GraphKey and with the
        /// X-scale key. It then updates pivot-linked comparison buffers, the live duration filter
        /// message and the Renko display. isRetrieve decides how many ticks stay on screen after a
        /// main-series update and is passed on to prChartTabButtonPR. Any exception ends processing
        /// and is logged by the outer catch, including one from a null chartBuffer at its first
        /// use.
        /// </summary>
        private void prGetLastestBuffer(ChartBuffer chartBuffer, bool isRetrieve)
        {
            try
            {
                // A buffer for a different instrument can only feed comparison overlays. This path
                // returns early, so the pivot, duration filter and final comparison panel steps
                // further down never run for it.
                if (chartBuffer.GraphKey.ScripName != GraphKey.ScripName)
                {
                    // Other-instrument buffers of any non-default data type are dropped here
                    // without being logged.
                    if (chartBuffer.GraphDatatype == Constants.DEFAULT_GRAPH_DATA_TYPE.ToString())
                    {
                        // The log line carries the same "1" tag as the unmatched-key path further
                        // down, so both mismatch cases read alike in the event log.
                        GeneralEvents.Reference.AddGeneralEvent(this, String.Concat("Called From ProcessLatestData 1",
                            GraphKey.ToString(), "   Does not Match  ", chartBuffer.GraphKey.ToString()));
                        // The list is a snapshot taken on the calling thread. Designers added to
                        // graphInstContainer after this point are not visited by the loop below.
                        var designers = graphInstContainer.Values.Where(gx => gx.Param != null).ToList();
                        if (designers != null)
                        {
                            if (designers.Count > 0)
                            {
                                // Invoke blocks this thread until the UI thread has run the loop,
                                // so the return below happens only after every matching overlay
                                // has been redrawn.
                                if (InvokeRequired)
                                    this.Invoke((MethodInvoker)delegate ()
                                    {
                                        foreach (var designer in designers)
                                        {
                                            if (designer.Param != null)
                                            {
                                                // Only CompareChart designers are refreshed, and
                                                // only when their base data has the same scrip and
                                                // the same exchange text as the buffer. Other
                                                // studies in the map are skipped.
                                                if ((designer.Param as CompareChart) is CompareChart gphComparison)
                                                {
                                                    if (gphComparison.ChartBaseData.Scripname ==
                                                        chartBuffer.GraphKey.ScripName)
                                                    {
                                                        if (gphComparison.ChartBaseData.Exchange.ToString() ==
                                                            chartBuffer.GraphKey.Exchange)
                                                        {
                                                            // Each matching overlay is reset, fed the buffer,
                                                            // laid out, and then the whole container is
                                                            // repainted. With two matching overlays the full
                                                            // repaint sequence runs twice.
                                                            gphComparison.InitializeDataRepresentationResources();
                                                            // The latest-data step and the setup step below both
                                                            // read the incoming buffer. The else branch further
                                                            // down does the same.
                                                            gphComparison.prAddLatestDataFromBuffer(
                                                                new List<GraphDataItem>(chartBuffer.QueueDecimalData.PickFromQueue<GraphDataItem>()));
                                                            gphComparison.prSetUpDataRepresentation(
                                                                new List<GraphDataItem>(chartBuffer.QueueDecimalData.PickFromQueue<GraphDataItem>()));
                                                            gphComparison.prSetupChart();
                                                            this.prPaintDesigner(true);
                                                            this.RefreshDesignerSharedProperties();
                                                            this.prRefreshSubChartsForSamePeriodicity();
                                                            this.prUpdateScales();
                                                            this.prPaintpnlComparison();
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    });
                                else
                                {
                                    // The same overlay loop, run directly because the caller is
                                    // already on the UI thread.
                                    foreach (var designer in designers)
                                    {
                                        if (designer.Param != null)
                                        {
                                            if ((designer.Param as CompareChart) is CompareChart gphComparison)
                                            {
                                                if (gphComparison.ChartBaseData.Scripname ==
                                                    chartBuffer.GraphKey.ScripName)
                                                {
                                                    if (gphComparison.ChartBaseData.Exchange.ToString() ==
                                                        chartBuffer.GraphKey.Exchange)
                                                    {
                                                        gphComparison.InitializeDataRepresentationResources();
                                                        gphComparison.prAddLatestDataFromBuffer(
                                                            new List<GraphDataItem>(chartBuffer.QueueDecimalData.PickFromQueue<GraphDataItem>()));
                                                        gphComparison.prSetUpDataRepresentation(
                                                            new List<GraphDataItem>(chartBuffer.QueueDecimalData.PickFromQueue<GraphDataItem>()));
                                                        gphComparison.prSetupChart();
                                                        this.prPaintDesigner(true);
                                                        this.RefreshDesignerSharedProperties();
                                                        this.prRefreshSubChartsForSamePeriodicity();
                                                        this.prUpdateScales();
                                                        this.prPaintpnlComparison();
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Returns for every other-instrument buffer, whether or not any overlay
                    // matched it.
                    return;
                }


                // From here on the buffer's scrip equals this chart's scrip. The chart takes the
                // buffer's data type before any branch is chosen, even when the buffer later turns
                // out to belong to the X scale.
                this.GraphDatatype = chartBuffer.GraphDatatype;
                if (isLoadLocal)
                {
                    // This writes into the incoming buffer's key object itself, so any later
                    // reader of chartBuffer.GraphKey sees -1 records while local loading is on.
                    chartBuffer.GraphKey.NoOfRecords = -1;
                }


                // An exact key match means the buffer carries this chart's own series at this
                // chart's periodicity.
                if (chartBuffer.GraphKey.ToString() == GraphKey.ToString())
                {
                    if (chartBuffer.GraphDatatype == Constants.DEFAULT_GRAPH_DATA_TYPE.ToString())
                    {
                        // Adds only the newest queued item. The tool re-initialisation and the
                        // read of the visible range below both run after it.
                        prAddLatestDataFromBuffer(chartBuffer);
                        // Tool failures are logged in their own catch, so a failing drawing tool
                        // does not stop the tick-count and Renko steps that follow.
                        try
                        {
                            avh.drawingClass.prInitReInitializeTools();
                        }
                        catch (Exception e)
                        {
                            GeneralEvents.Reference.AddGeneralEvent(this, "Error in prSetUpDataRepresentation 16 " + e.Message +
                                " " + e.StackTrace);
                        }
                        try
                        {

                            var t = prGetVisibleGraphData();


                            // noOfTickToDisp is chosen three ways. A live update keeps the zoomed
                            // tick count, a non-live update sets -1, and a retrieval shows the
                            // whole loaded index range.
                            if (!isRetrieve)
                            {
                                if ((DataStorage.Reference.isLiveFeed))
                                {
                                    this.noOfTickToDisp = graphData.No_Tick_OnScreen_Zoom;
                                }
                                else
                                {
                                    this.noOfTickToDisp = -1;
                                }
                            }
                            else
                            {
                                // The index span is inclusive: a FirstIndex of 100 and a LastIndex
                                // of 149 give 50 ticks.
                                this.noOfTickToDisp = graphData.LastIndex - graphData.FirstIndex + 1;
                                // The retrieval path logs the resulting tick count together with
                                // the exchange, scrip and periodicity.
                                GeneralEvents.Reference.AddGeneralEvent(this, String.Concat(new string[]
                                {
                                    "Get latest data retrieve set noOfTickToDisp ", GraphKey.Exchange,
                                    " graphTimingClass.prIntialDataFilter(false) ", GraphKey.ScripName,
                                    " ", GraphKey.Periodicity,
                                    "   No_Tick_OnScreen_Zoom ", this.noOfTickToDisp.ToString()
                                }));
                            }

                            // bfj acts as a one-shot latch. It is cleared before the Renko study
                            // is added, so a later buffer does not add it again, even if
                            // prAddRenko throws.
                            if (graphInstContainer.ContainsKey("33591") && bfj)
                            {
                                bfj = false;

                                // If the param is not an IStudy, the latch stays cleared and
                                // nothing is added.
                                IStudy renkoStudy = graphInstContainer["33591"].Param as IStudy;
                                if (renkoStudy != null)
                                {
                                    prAddRenko(renkoStudy, true);
                                }
                            }
                        }
                        catch (Exception ec)
                        {
                            GeneralEvents.Reference.AddGeneralEvent(this, "Error in prSetUpDataRepresentation 17 " + ec.Message +
                                " " + ec.StackTrace);
                        }

                        // This call sits outside the second try, so it still runs when the
                        // tick-count or Renko step has failed. It is skipped for non-default data
                        // types.
                        this.prChartTabButtonPR(isRetrieve);
                    }
                }
                else
                {
                    // The scrip matches but the full key differs, so the buffer is a related
                    // series of the same instrument: an XTick feed, the X-scale buffer, or an
                    // unmatched series.
                    float renkoInput;

                    // The scrip comparison already holds here because other scrips returned above,
                    // so periodicity decides this branch.
                    if (chartBuffer.GraphKey.Periodicity == "XTick" &&
                        chartBuffer.GraphKey.ScripName == GraphKey.ScripName)
                    {
                        // renkoInput stays 0 when the chart is not a Renko chart.
                        renkoInput = 0;
                        if (chartBuffer.GraphDatatype == Constants.DEFAULT_GRAPH_DATA_TYPE.ToString())
                        {
                            if (ChartType == WinFormChartConstant.ChartType.RenkoChart)
                            {
                                // An Rperiod of 0 with a null Rtype marks Renko settings that were
                                // never set. The defaults are a 14-period ATR on Close, with an
                                // ATR multiplier of 10 and a brick size of 10.
                                if (this.Rperiod == 0 && this.Rtype == null)
                                {
                                    this.Rperiod = 14;
                                    this.Rtype = "ATR";
                                    this.Rinput = "Close";
                                    this.RperAtr = 10;
                                    this.RenkoSize = 10;
                                }
                                else
                                {
                                    // Otherwise the settings are read back from the study form
                                    // controls. Rtype changes only when the style combo holds a
                                    // DataRowView, and then the first column of its row is taken.
                                    // Brick size text that is not numeric throws on conversion and
                                    // is caught by the outer catch, which skips the rest of this
                                    // method.
                                    this.Rperiod = Convert.ToInt32(ofrmStudy.numericATRlength.Value);
                                    if (this.ofrmStudy.cmbRenkoStyle.SelectedItem is DataRowView)
                                    {
                                        this.Rtype = ((DataRowView)this.ofrmStudy.cmbRenkoStyle.SelectedItem).Row
                                                .ItemArray[0]
                                            .ToString();
                                    }

                                    // The input selection is read with ToString, so an empty
                                    // selection throws here and ends processing through the outer
                                    // catch.
                                    this.Rinput = this.ofrmStudy.cmbInput.SelectedItem.ToString();
                                    this.RperAtr = Convert.ToSingle(ofrmStudy.numericPerATR.Value.ToString());
                                    this.RenkoSize = Convert.ToSingle(this.ofrmStudy.txbRenkoBrickSize.Text);

                                }

                                // When beg is present, its parameters override both the defaults
                                // and the form values, field by field.
                                if (beg != null)
                                {
                                    this.Rperiod = Convert.ToInt32(beg.Parameter["ATR_Length"]);
                                    this.Rtype = Convert.ToString(beg.Parameter["Renko_Style"]);
                                    this.Rinput = Convert.ToString(beg.Parameter["Input"]);
                                    this.RperAtr = Convert.ToSingle(beg.Parameter["ATR_Multiplier"]);
                                    this.RenkoSize = Convert.ToSingle(beg.Parameter["Renko_Size"]);
                                }

                                // For the Brick Size style the size is passed as the first
                                // argument, and for any other style the ATR period is passed. Both
                                // calls read the whole buffered queue.
                                if (Rtype == "Brick Size")
                                {
                                    renkoInput = ofrmStudy.prCalculatePeriodAndBrickSize(RenkoSize.ToString(), Rinput, false,
                                        chartBuffer.QueueDecimalData.PickFromQueue<GraphDataItem>(), decimal.Zero);
                                }
                                else
                                {
                                    renkoInput = ofrmStudy.prCalculatePeriodAndBrickSize(Rperiod.ToString(), Rinput, false,
                                        chartBuffer.QueueDecimalData.PickFromQueue<GraphDataItem>(), decimal.Zero);
                                }

                                try
                                {
                                    // The Renko designer is needed for this step. Bricks are
                                    // recalculated first, then the periodic data and the base data
                                    // for the current instrument are refreshed, and only then are
                                    // size, min/max and painting redone. If the entry is not a
                                    // RenkoChart, the failed cast is logged by the catch below.
                                    if (graphInstContainer.ContainsKey("33591"))
                                    {
                                        ((RenkoChart)this.graphInstContainer["33591"].Param).prCalculateRenkoFromBase(renkoInput);
                                        bool result = ((RenkoChart)this.graphInstContainer["33591"].Param).bInitReCalcFlag;
                                        bool calcflag = this.prCalculatePeriodicData(false, null, false, false, false);
                                        this.ChartBaseData = this.prGetGraphDataForCurrentInstrumentFromBuffer();
                                        this.prResetSizePosition();
                                        graphData.CalculateMinMax(false);

                                        this.prPaintDesigner(true);
                                        this.RefreshDesignerSharedProperties();

                                        this.prRefreshSubChartsForSamePeriodicity();
                                        this.prUpdateScales();
                                    }
                                }
                                catch (Exception e)
                                {
                                    GeneralEvents.Reference.AddGeneralEvent(this, String.Concat("Error in prSetupChartandSetUPData 2", e.ToString()));
                                }
                            }


                            // The study options check runs after every same-instrument XTick
                            // buffer of the default type, whether or not the chart is a Renko
                            // chart.
                            if (this.InvokeRequired)
                            {
                                // BeginInvoke queues the check and returns at once, so the later
                                // steps of this method can finish before the options panel
                                // appears.
                                System.IAsyncResult invokeResult = this.BeginInvoke(new MethodInvoker(delegate ()
                                {
                                    if (this.ParentForm != null && this.aTimer != null)
                                    {
                                        // The GraphBaseContainer sits three parent levels up. If a
                                        // middle level is null the chained access throws, and
                                        // inside this queued delegate that exception is raised on
                                        // the UI thread, not in this method's catch.
                                        var cont = this.Parent.Parent.Parent as GraphBaseContainer;
                                        if (cont != null && cont.ChartBookControl != null)
                                        {
                                            // Options are shown only when all of these hold: the
                                            // user setting is "1", the tab is not still loading,
                                            // the chart is in MyAnalysis mode and aTimer is
                                            // stopped.
                                            if (string.Equals(DataStorage.Reference.StudyoptionShown, "1") &&
                                                (!cont.ChartBookControl.CheckIsTabLoading()) &&
                                                this.ChartMode == WinFormChartConstant.Mode.MyAnalysis && this.aTimer.Enabled == false)
                                            {
                                                this.DisplayStudyOptions(true);
                                            }
                                        }
                                        else
                                        {
                                            // Logged when the container three levels up is missing
                                            // or has no chart book control.
                                            GeneralEvents.Reference.AddGeneralEvent("Called From ProcessLatestData 3", "");
                                        }
                                    }
                                }));
                            }
                            else
                            {
                                // The same check, run directly because the caller is already on
                                // the UI thread.
                                if (this.ParentForm != null && this.aTimer != null)
                                {
                                    var cont = this.Parent.Parent.Parent as GraphBaseContainer;
                                    if (cont != null)
                                    {
                                        if (string.Equals(DataStorage.Reference.StudyoptionShown, "1") &&
                                            (!cont.ChartBookControl.CheckIsTabLoading()) &&
                                            this.ChartMode == WinFormChartConstant.Mode.MyAnalysis && this.aTimer.Enabled == false)
                                        {
                                            this.DisplayStudyOptions(true);
                                        }
                                    }
                                    else
                                    {
                                        GeneralEvents.Reference.AddGeneralEvent("Called From ProcessLatestData 3", "");
                                    }
                                }
                            }
                        }
                    }
                    else if (this.ScaleXBuffer != null &&
                             chartBuffer.GraphKey.ToString() == this.ScaleXBuffer.ToString())
                    {
                        // X-scale updates are taken only from default-type buffers, and only while
                        // this chart shows tick data.
                        if (chartBuffer.GraphDatatype == Constants.DEFAULT_GRAPH_DATA_TYPE.ToString() &&
                            GraphKey.GraphDataType == Constants.GraphDataType.Tick)
                        {
                            // The buffer is stored under the X-scale key string, and then the live
                            // label is refreshed with captionPR and awb.
                            this.scaleX.prAddTempData(this.ScaleXBuffer.ToString(), chartBuffer);
                            this.LivePRFunc(this.captionPR, awb);
                        }
                    }
                    else
                    {
                        // No key matched, so the mismatch is logged with both keys before the
                        // overlays are tried.
                        GeneralEvents.Reference.AddGeneralEvent(this, String.Concat("Called From ProcessLatestData 1",
                            GraphKey.ToString(), "   Does not Match  ", chartBuffer.GraphKey.ToString()));
                        // As in the first overlay path, both data steps here read the incoming
                        // buffer.
                        var graphDesign = this.graphInstContainer.Values.Where(gx => gx.Param != null).ToList();
                        if (graphDesign != null)
                        {
                            if (graphDesign.Count > 0)
                            {
                                // Invoke waits for the UI thread, so the pivot steps below start
                                // only after these overlays have been repainted.
                                if (this.InvokeRequired)
                                    this.Invoke((MethodInvoker)delegate ()
                                    {
                                        foreach (var designer in graphDesign)
                                        {
                                            if (designer.Param != null)
                                            {
                                                if ((designer.Param as CompareChart) is CompareChart gphComparison)
                                                {
                                                    if (gphComparison.ChartBaseData.Scripname ==
                                                        chartBuffer.GraphKey.ScripName)
                                                    {
                                                        if (gphComparison.ChartBaseData.Exchange.ToString() ==
                                                            chartBuffer.GraphKey.Exchange)
                                                        {
                                                            gphComparison.InitializeDataRepresentationResources();
                                                            gphComparison.prAddLatestDataFromBuffer(
                                                                new List<GraphDataItem>(chartBuffer.QueueDecimalData.PickFromQueue<GraphDataItem>()));
                                                            gphComparison.prSetUpDataRepresentation(
                                                                new List<GraphDataItem>(chartBuffer.QueueDecimalData.PickFromQueue<GraphDataItem>()));
                                                            gphComparison.prSetupChart();
                                                            this.prPaintDesigner(true);
                                                            this.RefreshDesignerSharedProperties();
                                                            this.prRefreshSubChartsForSamePeriodicity();
                                                            this.prUpdateScales();
                                                            this.prPaintpnlComparison();
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    });
                                else
                                {
                                    // A direct run of the same overlay loop when the caller is
                                    // already on the UI thread.
                                    foreach (var designer in graphDesign)
                                    {
                                        if (designer.Param != null)
                                        {
                                            if ((designer.Param as CompareChart) is CompareChart gphComparison)
                                            {
                                                if (gphComparison.ChartBaseData.Scripname ==
                                                    chartBuffer.GraphKey.ScripName)
                                                {
                                                    if (gphComparison.ChartBaseData.Exchange.ToString() ==
                                                        chartBuffer.GraphKey.Exchange)
                                                    {
                                                        gphComparison.InitializeDataRepresentationResources();
                                                        gphComparison.prAddLatestDataFromBuffer(
                                                            new List<GraphDataItem>(chartBuffer.QueueDecimalData.PickFromQueue<GraphDataItem>()));
                                                        gphComparison.prSetUpDataRepresentation(
                                                            new List<GraphDataItem>(chartBuffer.QueueDecimalData.PickFromQueue<GraphDataItem>()));
                                                        gphComparison.prSetupChart();
                                                        this.prPaintDesigner(true);
                                                        this.RefreshDesignerSharedProperties();
                                                        this.prRefreshSubChartsForSamePeriodicity();
                                                        this.prUpdateScales();
                                                        this.prPaintpnlComparison();
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Pivot-linked comparison buffers are refreshed for every default-type buffer of
                // this instrument, whichever branch above handled it.
                if (chartBuffer.GraphDatatype == Constants.DEFAULT_GRAPH_DATA_TYPE.ToString())
                {
                    // The pivot key is looked up by its string form. FirstOrDefault gives null
                    // when no key matches.
                    var graphKey = Constants.dicChartPivotData.Keys.FirstOrDefault(key =>
                        key.ToString() == chartBuffer.GraphKey.ToString());
                    if (chartBuffer is not null)
                    {
                        // The queue needs at least two items. A buffer holding one item or none
                        // skips the pivot update and the Renko recalculation.
                        if (chartBuffer.QueueDecimalData.PickFromQueue<GraphDataItem>().Count > 1)
                        {
                            if (graphKey is not null)
                            {
                                try
                                {
                                    // The comparison buffer is updated under the pivot key. A
                                    // study for this buffer's key is then added only when four
                                    // things hold: the pivot key has the same scrip and exchange,
                                    // the buffer is tick data, its periodicity differs, and no
                                    // sub-chart indicator is being added at that moment.
                                    TablesUtilities.prUpdateCompareChartBuffer(chartBuffer, graphKey);
                                    if (graphKey.ScripName == chartBuffer.GraphKey.ScripName)
                                    {
                                        if (graphKey.Exchange == chartBuffer.GraphKey.Exchange)
                                        {
                                            if (chartBuffer.GraphKey.GraphDataType == Constants.GraphDataType.Tick)
                                            {
                                                if (graphKey.Periodicity != chartBuffer.GraphKey.Periodicity)
                                                {
                                                    if (currentlyAddingStudy !=
                                                        Constants.StudyType.Sub_Chart_Indicator.ToString())
                                                    {
                                                        StudyManager.Reference.prAdd(this, chartBuffer.GraphKey, false, null);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                catch (Exception e)
                                {
                                    GeneralEvents.Reference.AddGeneralEvent(this,
                                        String.Concat("Error in prUpdateCompareChartBuffer 3: ", e.ToString()));
                                }
                            }
                            else if (GraphKey.GraphDataType == Constants.GraphDataType.Tick)
                            {
                                try
                                {
                                    // When no pivot key was found, a tick chart updates the
                                    // comparison buffer under its own _graphKey.
                                    TablesUtilities.prUpdateCompareChartBuffer(chartBuffer, _graphKey);
                                    if (graphKey is not null)
                                    {
                                        if (graphKey.ScripName == chartBuffer.GraphKey.ScripName)
                                        {
                                            if (graphKey.Exchange == chartBuffer.GraphKey.Exchange)
                                            {
                                                if (chartBuffer.GraphKey.GraphDataType == Constants.GraphDataType.Tick)
                                                {
                                                    if (graphKey.Periodicity != chartBuffer.GraphKey.Periodicity)
                                                    {
                                                        if (currentlyAddingStudy !=
                                                            Constants.StudyType.Sub_Chart_Indicator.ToString())
                                                        {
                                                            StudyManager.Reference.prAdd(this, chartBuffer.GraphKey, false, null);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                catch (Exception e)
                                {
                                    GeneralEvents.Reference.AddGeneralEvent(this,
                                        String.Concat("Error in prUpdateCompareChartBuffer 3.2 : ", e.ToString()));
                                }
                            }

                            // This acts as a key lookup for "33591". When the Renko designer
                            // exists, periodic data is recalculated after the pivot update.
                            if (!string.IsNullOrEmpty(graphInstContainer.Keys.FirstOrDefault(key => key == "33591")))
                            {
                                bool calcFlag = this.prCalculatePeriodicData(false, null, false, false, false);
                            }
                        }
                    }
                }

                // The live duration filter message is refreshed for every default-type buffer of
                // this instrument.
                if (chartBuffer.GraphDatatype == Constants.DEFAULT_GRAPH_DATA_TYPE.ToString())
                {
                    if (InvokeRequired)
                    {
                        // The update is queued asynchronously. The delegate reads
                        // chartBuffer.GraphDatatype when it later runs on the UI thread.
                        IAsyncResult result = this.BeginInvoke(new MethodInvoker(delegate ()
                        {
                            GraphBaseContainer graphBaseContainer = this.Parent.Parent.Parent as GraphBaseContainer;
                            if (graphBaseContainer is not null && graphBaseContainer.ChartBookControl is not null)
                            {
                                // The message is built from this container and the buffer's data
                                // type.
                                graphBaseContainer.ChartBookControl.prUpdateLiveDurationFilterMessage(
                                    graphBaseContainer, this, chartBuffer.GraphDatatype);
                            }
                            else
                                GeneralEvents.Reference.AddGeneralEvent("Called From ProcessLatestData 2", "");
                        }));
                    }
                    else
                    {
                        // The same update, run directly because the caller is already on the UI
                        // thread.
                        GraphBaseContainer graphBaseContainer = this.Parent.Parent.Parent as GraphBaseContainer;
                        if (graphBaseContainer is not null)
                        {
                            graphBaseContainer.ChartBookControl.prUpdateLiveDurationFilterMessage(
                                graphBaseContainer, this, chartBuffer.GraphDatatype);
                        }
                        else
                            GeneralEvents.Reference.AddGeneralEvent("Called From ProcessLatestData 2", "");
                    }
                }

                // When the first graph instance is the Renko designer, min/max is recalculated and
                // the full repaint sequence runs here as well.
                if (Convert.ToString(this.prGetGraphInstance("1")) == "33591")
                {
                    graphData.CalculateMinMax(false);
                    this.prPaintDesigner(true);
                    this.RefreshDesignerSharedProperties();
                    this.prRefreshSubChartsForSamePeriodicity();
                    this.prUpdateScales();
                }
                // The comparison panel is repainted at the end of every same-instrument buffer,
                // matched or not, unless an exception stopped processing earlier.
                this.prPaintpnlComparison();
            }
            catch (Exception e)
            {
                // The error is logged with its message and stack trace, and the buffer is not
                // processed again.
                GeneralEvents.Reference.AddGeneralEvent(this,
                    String.Concat("Error in prProcessLatestDataFromBuffer ", e.Message, " ", e.StackTrace));
            }
        }

        /// <summary>
        /// Adds only the newest item of the buffer's queue. It goes first to every comparison
        /// overlay with the same scrip and exchange, and then to the main series when the keys
        /// match. Earlier items in the queue are not added here. An empty queue makes the indexing
        /// or Last() throw, which is logged and ends the call.
        /// </summary>
        private void prAddLatestDataFromBuffer(ChartBuffer chartBuffer)
        {
            try
            {
                Dictionary<string, GraphDesigner> graphInstContain = graphInstContainer;


                // The Count test here and the null and count checks below all guard the same
                // condition: at least one designer has a param.
                if (graphInstContain.Where(s => s.Value.Param != null).Count() > 0)
                {
                    List<GraphDesigner> gDesigners = graphInstContainer.Values
                        .Where(w => w.Param != null).ToList();

                    if (gDesigners != null)
                    {
                        if (gDesigners.Count > 0)
                        {
                            foreach (var designer in gDesigners)
                            {
                                if (designer.Param != null)
                                {
                                    if ((designer.Param as CompareChart) is CompareChart gphComparison)
                                    {
                                        if (gphComparison.ChartBaseData.Scripname == chartBuffer.GraphKey.ScripName)
                                        {
                                            if (gphComparison.ChartBaseData.Exchange.ToString() == chartBuffer.GraphKey.Exchange)
                                            {
                                                // Only the last item of the queue is used: with
                                                // queued items a, b and c, only c is added to the
                                                // overlay. The repaint steps run once for each
                                                // matching overlay.
                                                var bufferData = chartBuffer.QueueDecimalData.PickFromQueue<GraphDataItem>();
                                                this.prAddxTickOneLastDataCounpareChart(
                                                    bufferData[bufferData.Count - 1], chartBuffer.GraphKey.Exchange,
                                                    chartBuffer.GraphKey.ScripName);
                                                this.prRefreshSubChartsForSamePeriodicity();
                                                this.prUpdateScales();
                                                this.prPaintpnlComparison();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }


                // The key strings may differ while GraphKey.Matches still accepts the buffer. The
                // method stops only when both the string comparison and Matches reject it, after
                // logging if data logging is enabled.
                if (GraphKey.ToString() != chartBuffer.GraphKey.ToString())
                {
                    if (!GraphKey.Matches(chartBuffer.GraphKey))
                    {
                        if (Constants.IsDataLogEnabled)
                        {
                            GeneralEvents.Reference.AddGeneralEvent(this, String.Concat(new string[]
                            {
                                "Error While Process Latest Data. Reason: ChartBuffer and target do not match. GraphKey - ",
                                GraphKey.ToString(), "   ==", chartBuffer.GraphKey.ToString(), "\n"
                            }));
                        }

                        return;
                    }
                }

                // The queue is read again here because bufferData exists only inside the overlay
                // loop.
                GraphDataItem lastItem = chartBuffer.QueueDecimalData.PickFromQueue<GraphDataItem>().Last();
                // Only Intraday, Tick and Daily charts take the item. Any other data type leaves
                // the main series unchanged.
                switch (GraphKey.GraphDataType)
                {
                    case Constants.GraphDataType.Intraday:
                    case Constants.GraphDataType.Tick:
                    case Constants.GraphDataType.Daily:
                        this.prAddxTickOneLastData(lastItem);
                        break;
                }
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.AddGeneralEvent(this, String.Concat("Error in prAddLatestDataFromBuffer ", e.Message, " ", e.StackTrace));
            }
        }

        /// <summary>
        /// Acts on a property change only for Intraday and Daily charts that have YesTrader set.
        /// The sender, key and isChanged arguments are not read.
        /// </summary>
        private void GraphContainer_PropertyChanged(object sender, GraphKey graphKey,
            bool isChanged)
        {
            try
            {
                if (GraphKey.GraphDataType == Constants.GraphDataType.Intraday || GraphKey.GraphDataType == Constants.GraphDataType.Daily)
                {
                    if (this.YesTrader)
                        this.prYesClockPr();
                }
            }
            catch (System.ArgumentException g)
            {
                // Both handlers log the same text. The narrower ArgumentException must come before
                // Exception for the language to accept both catch clauses.
                GeneralEvents.Reference.AddGeneralEvent(this, "Error in GraphContainer_PropertyChanged " + g.ToString());
            }
            catch (System.Exception g)
            {
                GeneralEvents.Reference.AddGeneralEvent(this, "Error in GraphContainer_PropertyChanged " + g.ToString());
            }
        }

        #endregion

        #region Events


        /// <summary>
        /// Tooltips for the designer controls are set up when the control loads.
        /// </summary>
        private void GraphContainer_Load(object sender, System.EventArgs e)
        {
            this.prDesignerControlToolTip();
        }
        #endregion
    }
}
