/*
 * Replaces the control's main price chart with a Heikin Ashi chart, a Renko chart or a plain line,
 * bar or candle chart, and clears the Renko studies and their menu ticks. Each add method looks up
 * the current price designer with GetGraphDesigner(ChartConstants.CandleStick) and builds the new
 * one, through AddChart or by direct construction. It then copies the old designer's height, row
 * span, area flags and lock state onto the new one, removes the old entry from graphInstContainer,
 * and rebuilds the grid, ChartBaseData and scroll state. Finally it repaints and notifies the
 * GraphBaseContainer three parents up. Each method first checks graphInstContainer for a key that
 * is none of the six price chart keys. If there is none, it takes the plain path. If there is one,
 * the Heikin Ashi and Renko methods only act when objGraphTemplate holds a matching saved entry.
 * All three methods share avh, ChartBaseData, graphData and the Renko parameter fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Ignite;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl
    {
        #region AddHeikinAshiChart

        /// <summary>
        /// With no study designers present, builds the Heikin Ashi chart from the old price
        /// designer's layout. With study designers and a saved Heikin Ashi template entry, it uses
        /// the template's height, row span and lock state instead. When study designers exist and
        /// the template has no Heikin Ashi entry, neither branch runs and the method changes
        /// nothing.
        /// </summary>
        public void AddHeikinAshiChart()
        {
            // Gets the first key that is none of the six price chart keys, which is any study
            // designer. A null result means only the price chart is in the container, and that
            // chooses the first branch below.
            string GraphDesignerKey = graphInstContainer.Keys.FirstOrDefault(a => a != ChartConstants.CandleStick && a != ChartConstants.LineChart && a != ChartConstants.OHLCChart && a != ChartConstants.AreaChart && a != ChartConstants.HeikinAshi && a != ChartConstants.RenkoChart);
            // Captures the current price designer's key now, because its layout is copied onto the
            // new chart and then that key is removed.
            string gName1 = GetGraphDesigner(ChartConstants.CandleStick).Name;

            // The loop does not stop at a match, so when the template holds several Heikin Ashi
            // entries, the last one in arr_New is used. The match is on the runtime type name
            // compared with GraphObject.HA.
            GraphObject graphTemp = null;
            if (objGraphTemplate != null)
            {
                for (int k = 0; k < objGraphTemplate.arr_New.Count; k++)
                {
                    var type = objGraphTemplate.arr_New[k].GetType().ToString();
                    if (type == GraphObject.HA)
                        graphTemp = objGraphTemplate.arr_New[k];
                }
            }

            if (GraphDesignerKey == null)
            {
                object A = BaseClass.GetInstance(Constants.StudyType.HeikinAshiChart);
                // AddChart gets gName1 as an argument and runs before the old designer is removed,
                // so the old designer's settings are still readable on the lines below.
                AddChart(GraphType.HeikinAshi, A, gName1, false, ChartConstants.DisplayName, Convert.ToString(Constants.GraphLayout.Height300), Convert.ToString(Constants.GraphLayout.Row523), Convert.ToString(Constants.GraphLayout.Height300), true, null, null);
                #region Heikin Ashi chart addition

                // Takes the first key other than CandleStick and LineChart as the newly added
                // Heikin Ashi designer. This relies on no other such key being ahead of it in the
                // container, which the null GraphDesignerKey check above allows.
                string i = graphInstContainer.Keys.FirstOrDefault(a => a != ChartConstants.CandleStick && a != ChartConstants.LineChart);
                graphInstContainer[i].AllowScroll = true;

                // The layout values are copied before Remove(gName1). Reading
                // graphInstContainer[gName1] after the removal would fail the lookup.
                graphInstContainer[i].GraphHeight = graphInstContainer[gName1].GraphHeight;
                graphInstContainer[i].GraphRowSpan = graphInstContainer[gName1].GraphRowSpan;
                graphInstContainer[i].isAreaAdjusted = graphInstContainer[gName1].isAreaAdjusted;
                graphInstContainer[i].changeInHeight = graphInstContainer[gName1].changeInHeight;

                #region lockunlock
                graphInstContainer[i].Islocked = graphInstContainer[gName1].Islocked;
                graphInstContainer[i].Unlockedtoggle = graphInstContainer[gName1].Unlockedtoggle;
                #endregion
                graphInstContainer.Remove(gName1);
                // Row heights are recomputed only after the old designer is gone, so only the new
                // chart's height and span count toward the grid rows.
                graphInstContainer[i].InvokeGraphRowHeights(null);
                bool isAdvancedChart = UpdateGridPanel(false, null, false, false, true);
                ChartBaseData = GetBaseList();
                // avh now points at the new designer, so the next(xx) call below moves the new
                // chart and not the removed one.
                avh = graphInstContainer[i];

                graphData.ClearChartData(false);
                ResetScrollBar();
                // When graphData holds more records than the rebuilt base list, the shortfall is
                // passed to avh.next. For example, a TotalCount of 500 with 350 base items calls
                // next(150) and then refreshes the container data. Otherwise only the year labels
                // are redrawn.
                if (graphData.TotalCount > ChartBaseData.Count)
                {
                    int xx = graphData.TotalCount - ChartBaseData.Count;
                    avh.next(xx);
                    List<GraphDataItem> x = UpdateGraphContainerData();
                }
                else
                {
                    DrawYears(this);
                }

                #endregion Heikin Ashi chart addition

                RefreshChart(true);
                PaintGraphCanvasTimer();
                RecalculateRenkoHighLow();
                RecalculateHeikenHighLow();
                // Off the UI thread, the crosshair cache worker is queued on the UI thread and the
                // method returns at once, so OnScriptChanged is not raised on that call.
                if (InvokeRequired)
                {
                    BeginInvoke(new MethodInvoker(CrossHairUpdationCacheBackGroundWorker));
                    return;
                }

                // The GraphBaseContainer is expected three parents up. If the cast gives null, the
                // notification is skipped without error.
                GraphBaseContainer baseContainer = Parent.Parent.Parent as GraphBaseContainer;

                if (baseContainer != null)
                    baseContainer.OnScriptChanged();
            }

            else if (graphTemp != null)
            {
                // Template path: here the study designers must stay, so only the price designer is
                // swapped and the grid is rebuilt with a false last argument to UpdateGridPanel.
                object A = BaseClass.GetInstance(Constants.StudyType.HeikinAshiChart);
                AddChart(GraphType.HeikinAshi, A, gName1, false, ChartConstants.DisplayName, Convert.ToString(Constants.GraphLayout.Height300), Convert.ToString(Constants.GraphLayout.Row523), Convert.ToString(Constants.GraphLayout.Height300), true, null, null);
                #region Heikin Ashi chart addition

                // Other study designers are in the container here, so the new chart is found by
                // its type.
                string i = graphInstContainer.Keys.FirstOrDefault(a => graphInstContainer[a].GraphType == GraphType.HeikinAshi);
                graphInstContainer[i].AllowScroll = true;
                avh = graphInstContainer[i];

                // Height and row span come from the saved template, but isAreaAdjusted and
                // changeInHeight still come from the old price designer.
                graphInstContainer[i].GraphHeight = graphTemp.GraphHeight;
                graphInstContainer[i].GraphRowSpan = graphTemp.GraphRowSpan;
                graphInstContainer[i].isAreaAdjusted = graphInstContainer[gName1].isAreaAdjusted;
                graphInstContainer[i].changeInHeight = graphInstContainer[gName1].changeInHeight;
                #region lockunlock
                // The template stores lock state in a form that is converted to the string that
                // the designer's Islocked and Unlockedtoggle properties take.
                graphInstContainer[i].Islocked = Convert.ToString(graphTemp.Islocked);
                graphInstContainer[i].Unlockedtoggle = Convert.ToString(graphTemp.Unlockedtoggle);
                #endregion
                graphInstContainer.Remove(gName1);
                graphInstContainer[i].InvokeGraphRowHeights(null);
                // The last argument differs from the non-template path.
                bool isAdvancedChart = UpdateGridPanel(false, null, false, false, false);
                ChartBaseData = GetBaseList();

                // Unlike the first branch, this path does not call avh.next or DrawYears after
                // clearing the chart data. It goes straight on to resetting the scroll bar and
                // repainting.
                graphData.ClearChartData(false);

                #endregion Heikin Ashi chart addition

                ResetScrollBar();
                RefreshChart(true);
                PaintGraphCanvasTimer();
                RecalculateRenkoHighLow();
                RecalculateHeikenHighLow();
                if (InvokeRequired)
                {
                    BeginInvoke(new MethodInvoker(CrossHairUpdationCacheBackGroundWorker));
                    return;
                }

                GraphBaseContainer baseContainer = Parent.Parent.Parent as GraphBaseContainer;

                if (baseContainer != null)
                {
                    baseContainer.OnScriptChanged();
                }
            }
        }

        #endregion AddHeikinAshiChart
        /// <summary>
        /// Function Name : RenkoRemoveGraph
        /// Arguments     : null
        /// Return Type   : null
        /// Use           : To Remove Renko Study When Renko chart is removed
        /// </summary>
        public void RenkoRemoveGraph()
        {
            // The Renko chart is handled first and the Study_Renko entry last. Each Renko-specific
            // study key in between is paired with unticking its context menu item, so the menu
            // matches the removed studies.
            GraphNumericChecks(ChartConstants.RenkoChart);
            GraphNumericChecks(ChartConstants.RenkoDeliveryPercentage);

            mnuGraph_DeliveryPercentage.Checked = false;
            GraphNumericChecks(ChartConstants.RenkoDeliveryQuantity);

            mnuGraph_DeliveryQuantity.Checked = false;
            GraphNumericChecks(ChartConstants.RenkoVolatility);

            mnuGraph_Volatility.Checked = false;
            GraphNumericChecks(ChartConstants.RenkoOI);
            mnuGraph_OI.Checked = false;
            GraphNumericChecks(ChartConstants.RenkoPutCallRatio);
            mnuGraph_PutCallRatio.Checked = false;
            GraphNumericChecks(ChartConstants.RenkoWeightedAverage);
            mnuGraph_WeightedAverage.Checked = false;

            GraphNumericChecks(ChartConstants.Study_Renko);
        }

        #region AddRenkoChart

        /// <summary>
        /// Builds a Renko chart from five parameters: ATR period, style, input field, ATR
        /// percentage and brick size. The values come from a saved template, the study form,
        /// defaults or the form's current Study, in that order of override. Any exception is caught
        /// and reported through ErrorEvents and is not rethrown. Steps already done, such as
        /// removing the mouse handlers, are left in place.
        /// </summary>
        public void AddRenkoChart(bool invkFrmTemplate = false)
        {
            try
            {
                // Mouse handlers are detached before the designers are swapped, so that no mouse
                // event reaches a designer while it is being replaced.
                RemoveMouseEventHandlers();

                string GraphDesignerKey = graphInstContainer.Keys.FirstOrDefault(a => a != ChartConstants.CandleStick && a != ChartConstants.LineChart && a != ChartConstants.OHLCChart && a != ChartConstants.AreaChart && a != ChartConstants.HeikinAshi && a != ChartConstants.RenkoChart);
                string gName1 = GetGraphDesigner(ChartConstants.CandleStick).Name;
                object renkoStudy = BaseClass.GetInstance(Constants.StudyType.RenkoChart);
                // The direct cast throws InvalidCastException if the created study does not
                // implement IStudy. The catch block below reports that exception.
                IStudy handler = (IStudy)renkoStudy;

                // As in the Heikin Ashi path, the last arr_New entry whose runtime type name
                // equals GraphObject.Renko wins.
                GraphObject graphTemp = null;
                if (objGraphTemplate != null)
                {
                    for (int k = 0; k < objGraphTemplate.arr_New.Count; k++)
                    {
                        var type = objGraphTemplate.arr_New[k].GetType().ToString();
                        if (type == GraphObject.Renko)
                            graphTemp = objGraphTemplate.arr_New[k];
                    }
                }

                if (graphTemp != null)
                {
                    // Template parameters are copied into the Rperiod, Rtype, Rinput, RperAtr and
                    // RenkoSize fields and into the study form controls. The branches below read
                    // those fields, so this copy must run first.
                    if (graphTemp.IsRenkoAutoBrickSize || graphTemp.GraphType == GraphType.RenkoChart)
                    {
                        Rperiod = Convert.ToInt32(((IStudy)graphTemp.Style).IgniteParameters[ChartConstants.renkoATRPeriod_cons].ToString());
                        Rtype = ((IStudy)graphTemp.Style).IgniteParameters[ChartConstants.renkoStyle_cons].ToString();
                        Rinput = ((IStudy)graphTemp.Style).IgniteParameters[ChartConstants.inputType_cons].ToString();
                        RperAtr = Convert.ToSingle(((IStudy)graphTemp.Style).IgniteParameters[ChartConstants.renkoParcentage_cons].ToString());
                        RenkoSize = Convert.ToSingle(((IStudy)graphTemp.Style).IgniteParameters[ChartConstants.renkoBrickSize_cons].ToString());

                        // Setting a NumericUpDown Value outside the control's Minimum and Maximum
                        // throws, and the catch at the end of this method would then handle it.
                        ofrmStudy.numericATRlength.Value = Convert.ToDecimal(Rperiod);
                        // The style combo uses index 1 for the conventional style and index 0 for
                        // every other style.
                        if (Rtype == ChartConstants.ConventionalType)
                            ofrmStudy.cmbRenkoStyle.SelectedIndex = 1;
                        else
                            ofrmStudy.cmbRenkoStyle.SelectedIndex = 0;

                        ofrmStudy.cmbInput.Text = Rinput;

                        ofrmStudy.numericPerATR.Value = Convert.ToDecimal(RperAtr);
                        ofrmStudy.txbRenkoBrickSize.Text = RenkoSize.ToString();
                    }
                }

                // Plain path, taken when no study designers are present: the Renko parameters are
                // settled, the study is configured, and the price designer is replaced.
                if (GraphDesignerKey == null)
                {
                    // Both fields are still unset, so the defaults apply: a 14-period ATR on
                    // Close, with 10 for both the percentage and the brick size.
                    if (Rperiod == 0 && Rtype == null)
                    {
                        Rperiod = 14;
                        Rtype = ChartConstants.ATRType;
                        Rinput = ChartConstants.Close;
                        RperAtr = 10;
                        RenkoSize = 10;
                    }
                    else
                    {
                        // Once the fields hold values, the form controls are read instead. A brick
                        // size text that is not a valid number makes Convert.ToSingle throw, and
                        // the catch below handles it.
                        Rperiod = Convert.ToInt32(ofrmStudy.numericATRlength.Value);
                        // Rtype changes only when the selected item is a DataRowView. In that case
                        // it takes the row's first column. Otherwise Rtype keeps its earlier
                        // value.
                        var datarow = ofrmStudy.cmbRenkoStyle.SelectedItem as DataRowView;
                        if (datarow != null)
                        {
                            Rtype = datarow.Row.ItemArray[0].ToString();
                        }
                        Rinput = ofrmStudy.cmbInput.Text.ToString();
                        RperAtr = Convert.ToSingle(ofrmStudy.numericPerATR.Value.ToString());
                        RenkoSize = Convert.ToSingle(ofrmStudy.txbRenkoBrickSize.Text);
                    }
                    // Outside template loading, the current study from the form overrides every
                    // value read above. Off the UI thread, it is read through Invoke on this
                    // control's own form.
                    if (invkFrmTemplate == false)
                    {
                        if (InvokeRequired)
                        {
                            Invoke(new MethodInvoker(() =>
                            {
                                beg = ofrmStudy.Study;
                            }));
                        }
                        else
                        {
                            // On the UI thread, the study is read from the form of the base
                            // container's graphContainerObj. If the base container is missing, beg
                            // keeps whatever value it already had.
                            GraphBaseContainer baseContainer = Parent.Parent.Parent as GraphBaseContainer;
                            if (baseContainer != null)
                            {
                                beg = ((GraphContainer)baseContainer.graphContainerObj).ofrmStudy.Study;
                            }
                        }
                        if (beg != null)
                        {
                            Rperiod = Convert.ToInt32(beg.IgniteParameters[ChartConstants.renkoATRPeriod_cons]);
                            Rtype = Convert.ToString(beg.IgniteParameters[ChartConstants.renkoStyle_cons]);
                            Rinput = Convert.ToString(beg.IgniteParameters[ChartConstants.inputType_cons]);
                            RperAtr = Convert.ToSingle(beg.IgniteParameters[ChartConstants.renkoParcentage_cons]);
                            RenkoSize = Convert.ToSingle(beg.IgniteParameters[ChartConstants.renkoBrickSize_cons]);
                        }
                    }
                    // A fresh parameter set replaces any parameters the new study instance had.
                    // The SetAndValidate results are stored but never checked.
                    handler.IgniteParameters = new IgniteParameters();

                    bool result = handler.IgniteParameters.SetAndValidate(ChartConstants.renkoStyle_cons, new IgniteParameter(typeof(string), Rtype));
                    bool result1 = handler.IgniteParameters.SetAndValidate(ChartConstants.renkoATRPeriod_cons, new IgniteParameter(typeof(int), Rperiod));
                    bool result2 = handler.IgniteParameters.SetAndValidate(ChartConstants.inputType_cons, new IgniteParameter(typeof(string), Rinput));
                    bool result4 = handler.IgniteParameters.SetAndValidate(ChartConstants.renkoParcentage_cons, new IgniteParameter(typeof(float), RperAtr));
                    // isRenkoIntervalChanged is set to true before the chart is added.
                    isRenkoIntervalChanged = true;
                    // Only the conventional style uses the stored brick size directly. Every other
                    // style computes the size with CalculateAutoBirkSize.
                    if (Rtype == ChartConstants.ConventionalType)
                    {
                        bool result5 = handler.IgniteParameters.SetAndValidate(ChartConstants.renkoBrickSize_cons, new IgniteParameter(typeof(float), RenkoSize));
                    }
                    else
                    {
                        // Template auto sizing passes the true flag with rdata and a zero decimal.
                        // The other case passes false with no data and uses the ATR percentage as
                        // the decimal.
                        if (graphTemp != null && graphTemp.IsRenkoAutoBrickSize)
                        {
                            bool result5 = handler.IgniteParameters.SetAndValidate(ChartConstants.renkoBrickSize_cons, new IgniteParameter(typeof(float), ofrmStudy.CalculateAutoBirkSize(Rperiod.ToString(), Rinput, graphTemp.IsRenkoAutoBrickSize, rdata, decimal.Zero)));
                        }
                        else
                        {
                            bool result5 = handler.IgniteParameters.SetAndValidate(ChartConstants.renkoBrickSize_cons, new IgniteParameter(typeof(float), ofrmStudy.CalculateAutoBirkSize(Rperiod.ToString(), Rinput, false, null, Convert.ToDecimal(RperAtr))));
                        }
                    }

                    AddChart(GraphType.RenkoChart, renkoStudy, gName1, false, GraphObject.Renko, Convert.ToString(Constants.GraphLayout.Height300), Convert.ToString(Constants.GraphLayout.Row523), Convert.ToString(Constants.GraphLayout.Height300), true, null, null);

                    #region Renko chart addition

                    // The new Renko designer is found with the same CandleStick/LineChart
                    // exclusion as the Heikin Ashi path, which is valid because no study designers
                    // are present here.
                    string i = graphInstContainer.Keys.FirstOrDefault(a => a != ChartConstants.CandleStick && a != ChartConstants.LineChart);
                    graphInstContainer[i].AllowScroll = true;
                    avh = graphInstContainer[i];

                    graphInstContainer[i].GraphHeight = graphInstContainer[gName1].GraphHeight;
                    graphInstContainer[i].GraphRowSpan = graphInstContainer[gName1].GraphRowSpan;
                    graphInstContainer[i].isAreaAdjusted = graphInstContainer[gName1].isAreaAdjusted;
                    graphInstContainer[i].changeInHeight = graphInstContainer[gName1].changeInHeight;
                    #region lockunlock
                    graphInstContainer[i].Islocked = graphInstContainer[gName1].Islocked;
                    graphInstContainer[i].Unlockedtoggle = graphInstContainer[gName1].Unlockedtoggle;
                    #endregion
                    graphInstContainer.Remove(gName1);
                    graphInstContainer[i].InvokeGraphRowHeights(null);
                    graphInstContainer[i].AllowScroll = true;

                    bool isAdvancedChart = UpdateGridPanel(false, null, false, false, true);
                    ChartBaseData = GetBaseList();
                    avh = graphInstContainer[i];
                    // ClearRenkoData is called here where the other chart kinds call
                    // graphData.ClearChartData.
                    ClearRenkoData();
                    if (graphData.TotalCount > ChartBaseData.Count)
                    {
                        int xx = graphData.TotalCount - ChartBaseData.Count;
                        avh.next(xx);
                        List<GraphDataItem> x = UpdateGraphContainerData();
                    }
                    else
                    {
                        DrawYears(this);
                    }

                    // Keeps roughly the same number of bars visible after the rebuild.
                    // visibleCount is the part of TotalCount after ScrollPosition, and the window
                    // is anchored at the end of the base list.
                    int visibleCount = graphData.TotalCount - graphData.ScrollPosition;
                    // For example, with 200 base items and a visibleCount of 300, the whole range
                    // 0..199 is shown. With a visibleCount of 100, StartRecord is 200 - 1 - 100 =
                    // 99 and EndRecord is 199.
                    if (visibleCount > ChartBaseData.Count)
                    {
                        graphData.EndRecord = ChartBaseData.Count - 1;
                        graphData.StartRecord = 0;
                    }
                    else
                    {
                        graphData.StartRecord = ChartBaseData.Count - 1 - visibleCount;
                        graphData.EndRecord = ChartBaseData.Count - 1;
                    }
                    UpdateVisibleRange();

                    #endregion

                    RefreshChart(true);
                    PaintGraphCanvasTimer();
                    RecalculateRenkoHighLow();
                    RecalculateHeikenHighLow();
                    // Unlike AddHeikinAshiChart, this does not return on the background path.
                    // Either way, control goes on to the handler notification at the end of the
                    // method.
                    if (InvokeRequired)
                    {
                        BeginInvoke(new MethodInvoker(CrossHairUpdationCacheBackGroundWorker));
                    }
                    else
                    {
                        GraphBaseContainer baseContainer = Parent.Parent.Parent as GraphBaseContainer;
                        if (baseContainer != null)
                        {
                            baseContainer.OnScriptChanged();
                        }
                    }
                }
                else if (graphTemp != null)
                {
                    // Template path with study designers present: it only acts when the template
                    // uses auto brick size. The fields used here were filled from the template at
                    // the start of the method.
                    if (graphTemp.IsRenkoAutoBrickSize)
                    {
                        isRenkoIntervalChanged = true;
                        handler.IgniteParameters = new IgniteParameters();

                        // The same parameter keys are set as on the plain path, except that the
                        // percentage is set after the brick size.
                        bool result = handler.IgniteParameters.SetAndValidate(ChartConstants.renkoStyle_cons, new IgniteParameter(typeof(string), Rtype));
                        bool result1 = handler.IgniteParameters.SetAndValidate(ChartConstants.renkoATRPeriod_cons, new IgniteParameter(typeof(int), Rperiod));
                        bool result2 = handler.IgniteParameters.SetAndValidate(ChartConstants.inputType_cons, new IgniteParameter(typeof(string), Rinput));

                        if (Rtype == ChartConstants.ConventionalType)
                        {
                            bool result5 = handler.IgniteParameters.SetAndValidate(ChartConstants.renkoBrickSize_cons, new IgniteParameter(typeof(float), RenkoSize));
                        }
                        else
                        {
                            bool result5 = handler.IgniteParameters.SetAndValidate(ChartConstants.renkoBrickSize_cons, new IgniteParameter(typeof(float), ofrmStudy.CalculateAutoBirkSize(Rperiod.ToString(), Rinput, graphTemp.IsRenkoAutoBrickSize, rdata, decimal.Zero)));
                        }
                        // The template's percentage is stored even though auto brick sizing on
                        // this path passes a zero decimal to CalculateAutoBirkSize.
                        bool result7 = handler.IgniteParameters.SetAndValidate(ChartConstants.renkoParcentage_cons, new IgniteParameter(typeof(float), RperAtr));

                        AddChart(GraphType.RenkoChart, renkoStudy, gName1, false, GraphObject.Renko, Convert.ToString(Constants.GraphLayout.Height300), Convert.ToString(Constants.GraphLayout.Row523), Convert.ToString(Constants.GraphLayout.Height300), true, null, null);
                        #region Renko chart addition

                        // Study designers are present on this path, so the new chart is found by
                        // its GraphType and not by excluding keys.
                        string i = graphInstContainer.Keys.FirstOrDefault(a => graphInstContainer[a].GraphType == GraphType.RenkoChart);
                        graphInstContainer[i].AllowScroll = true;
                        avh = graphInstContainer[i];

                        // Layout comes from the old price designer and lock state from the
                        // template. On this path the old price designer is not removed from
                        // graphInstContainer.
                        graphInstContainer[i].GraphHeight = graphInstContainer[gName1].GraphHeight;
                        graphInstContainer[i].GraphRowSpan = graphInstContainer[gName1].GraphRowSpan;
                        graphInstContainer[i].isAreaAdjusted = graphInstContainer[gName1].isAreaAdjusted;
                        graphInstContainer[i].changeInHeight = graphInstContainer[gName1].changeInHeight;
                        #region lockunlock
                        graphInstContainer[i].Islocked = Convert.ToString(graphTemp.Islocked);
                        graphInstContainer[i].Unlockedtoggle = Convert.ToString(graphTemp.Unlockedtoggle);
                        #endregion
                        graphInstContainer[i].InvokeGraphRowHeights(null);

                        bool isAdvancedChart = UpdateGridPanel(false, null, false, false, false);
                        // Only this path calls UpdateStudyGraph for the Renko object before
                        // rebuilding the base list.
                        UpdateStudyGraph(GraphObject.Renko);
                        ChartBaseData = GetBaseList();
                        ResetScrollBar();

                        #endregion

                        RefreshChart(true);
                        PaintGraphCanvasTimer();
                        RecalculateRenkoHighLow();
                        RecalculateHeikenHighLow();
                        if (InvokeRequired)
                        {
                            BeginInvoke(new MethodInvoker(CrossHairUpdationCacheBackGroundWorker));
                        }
                        else
                        {
                            GraphBaseContainer baseContainer = Parent.Parent.Parent as GraphBaseContainer;
                            if (baseContainer != null)
                            {
                                baseContainer.OnScriptChanged();
                            }
                        }
                    }
                }

                // The handler is passed on only when no form study was picked up and the call is
                // not part of template loading. beg is a field, so a value left by an earlier call
                // also suppresses this notification.
                GraphBaseContainer baseContainerForRenko = Parent.Parent.Parent as GraphBaseContainer;
                if (baseContainerForRenko != null && beg == null && !invkFrmTemplate)
                {
                    baseContainerForRenko.OnScriptChanged(handler);
                }
            }
            catch (Exception ex)
            {
                // The error message names the method and adds the exception message and stack
                // trace.
                ErrorEvents.FireErrorEvents(GeneralEvents.Reference, null, " from AddRenkoChart Method in Graphcontainer Class.... " + ex.Message + " " + ex.StackTrace);
            }
        }

        #endregion AddRenkoChart


        #region Add Price Chart

        /// <summary>
        /// Replaces the price designer with a line, bar or candle chart under the CandleStick key,
        /// but only when no study designers are present. GraphDialogShow_f4 runs in every case,
        /// including when the replacement is skipped.
        /// </summary>
        public void AddPriceChart(string ChartType)
        {
            // The parameter ChartType hides the control's ChartType property, which is why the
            // property is assigned through this.
            GraphType A = GraphType.Line;
            string GraphDesignerKey = graphInstContainer.Keys.FirstOrDefault(a => a != ChartConstants.CandleStick && a != ChartConstants.LineChart && a != ChartConstants.OHLCChart && a != ChartConstants.AreaChart && a != ChartConstants.HeikinAshi && a != ChartConstants.RenkoChart);
            string gName1 = GetGraphDesigner(ChartConstants.CandleStick).Name;
            if (GraphDesignerKey == null)
            {
                // Ribbon candlestick, range and "RangeBar" are all drawn as candles. Bar maps to
                // bar, and any other value, including null, falls back to line.
                if (ChartType != null && (ChartType.Equals(ChartConstants.RibbonCandleStick) ||
                     ChartType.Equals(ChartConstants.Range) ||
                     ChartType.Equals("RangeBar")))
                {
                    this.ChartType = WinFormChartConstant.ChartType.Candle;
                    A = GraphType.Candle;
                }
                else if (ChartType != null && ChartType.Equals(ChartConstants.BarChart))
                {
                    this.ChartType = WinFormChartConstant.ChartType.Bar;
                    A = GraphType.Bar;
                }
                else
                {
                    this.ChartType = WinFormChartConstant.ChartType.Line;
                    A = GraphType.Line;
                }

                // The new designer is added directly under the CandleStick key instead of through
                // AddChart, and it receives gName1 and graphData.
                graphInstContainer.Add(ChartConstants.CandleStick, new GraphDesigner(this, true, true, A, ChartConstants.CandleStick, graphData, 1, 2, gName1, ChartConstants.CandleStick, null, Convert.ToString(Constants.GraphLayout.Height300), Convert.ToString(Constants.GraphLayout.Row523), true, null));

                #region Candle Chart Graph Container Creation
                avh = graphInstContainer[ChartConstants.CandleStick];
                graphInstContainer[ChartConstants.CandleStick].AllowScroll = true;

                graphInstContainer[ChartConstants.CandleStick].GraphHeight = graphInstContainer[gName1].GraphHeight;
                graphInstContainer[ChartConstants.CandleStick].GraphRowSpan = graphInstContainer[gName1].GraphRowSpan;
                graphInstContainer[ChartConstants.CandleStick].isAreaAdjusted = graphInstContainer[gName1].isAreaAdjusted;
                graphInstContainer[ChartConstants.CandleStick].changeInHeight = graphInstContainer[gName1].changeInHeight;
                #region lockunlock
                graphInstContainer[ChartConstants.CandleStick].Islocked = graphInstContainer[gName1].Islocked;
                graphInstContainer[ChartConstants.CandleStick].Unlockedtoggle = graphInstContainer[gName1].Unlockedtoggle;
                #endregion

                // Only this method also copies KeepGridRowRatioFixed from the old designer.
                graphInstContainer[ChartConstants.CandleStick].KeepGridRowRatioFixed = graphInstContainer[gName1].KeepGridRowRatioFixed;
                graphInstContainer.Remove(gName1);
                graphInstContainer[ChartConstants.CandleStick].InvokeGraphRowHeights(null);
                bool isAdvancedChart = UpdateGridPanel(false, null, false, false, true);
                ChartBaseData = GetBaseList();
                // Here the chart data is cleared before the count comparison, and the scroll bar
                // is reset after avh.next or DrawYears. The Heikin Ashi path resets the scroll bar
                // before that step.
                graphData.ClearChartData(false);
                if (graphData.TotalCount > ChartBaseData.Count)
                {
                    int xx = graphData.TotalCount - ChartBaseData.Count;
                    avh.next(xx);
                    List<GraphDataItem> x = UpdateGraphContainerData();
                }
                else
                {
                    DrawYears(this);
                }
                ResetScrollBar();
                RefreshChart(true);
                PaintGraphCanvasTimer();
                RecalculateRenkoHighLow();
                RecalculateHeikenHighLow();
                // As in AddRenkoChart, there is no early return, so the trailing
                // RecalculateHeikenHighLow runs on both thread paths.
                if (InvokeRequired)
                {
                    BeginInvoke(new MethodInvoker(CrossHairUpdationCacheBackGroundWorker));
                }
                else
                {
                    GraphBaseContainer baseContainer = Parent.Parent.Parent as GraphBaseContainer;

                    if (baseContainer != null)
                    {
                        baseContainer.OnScriptChanged();
                    }

                }

                // This repeats the RecalculateHeikenHighLow call made a few lines above, and it
                // runs after OnScriptChanged has been raised or the crosshair worker has been
                // queued.
                RecalculateHeikenHighLow();
                #endregion
            }

            // Called whether or not the price designer was replaced.
            GraphDialogShow_f4();
        }

        #endregion Add Price Chart

    }
}
