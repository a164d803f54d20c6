/*
 * Applies the current chart template in objGraphTemplate to this container. It first decides, from
 * the template's data type, interval and day count and from the user's licensed modules, whether a
 * fresh chart request is needed and, if so, issues it. It then copies the template's display
 * settings onto the container and menus, and sets pens, graph types, study data and comparison
 * charts from the template's graph objects. Finally it rebuilds the layout, scale and header. The
 * steps share ScripInfo, ChartDataInfo, graphInstContainer and htActiveStudies, and later steps
 * rely on what earlier ones wrote, so their order matters. Any exception that escapes the body is
 * logged through GeneralEvents.TT_ExceptionIt and not rethrown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl
    {
        #region LoadFrontGraphObject
        /// <summary>
        /// The criteria value is never inspected here; it is only forwarded unchanged to every
        /// GetLiveDataForIndicator call made for a study.
        /// </summary>
        private void LoadFrontGraphObject(string criteria = "")
        {
            // Everything runs inside one try, so an exception from any step ends the whole method
            // and skips every later step, such as the layout rebuild at the end. Only the explicit
            // per-entry try blocks further down let processing go on after a failure.
            try
            {
                #region Repaint
                // With no template there is nothing to apply, so the method returns before any
                // request is sent or any menu or field is touched.
                if (objGraphTemplate == null)
                {
                    return;
                }

                //if in our create chart template data type and interval validate for license basis
                if ((objGraphTemplate.GRAPHData_TYPE == Constants.GraphDataType.Intraday && !UserInfo.IsIntradayChartEnabled) || (objGraphTemplate.GRAPHData_TYPE == Constants.GraphDataType.Historical && !UserInfo.IsHistoricalChartEnabled))
                {
                    // The license fallback changes the template object itself, so every later
                    // comparison sees Live. For example, a Historical template for a user without
                    // IsHistoricalChartEnabled becomes Live with INTRADAY interval, skips the
                    // Historical branch below, and sends a new request only if ScripInfo still
                    // holds a different type or interval.
                    objGraphTemplate.GRAPHData_TYPE = Constants.GraphDataType.Live;
                    objGraphTemplate.GRAPHInterval_TYPE = WinFormChartConstant.GraphIntervalType.INTRADAY;
                }
                // This is read after the fallback, so a license downgrade is already reflected in
                // GraphIntervalType.
                this.GraphIntervalType = objGraphTemplate.GRAPHInterval_TYPE;
                // LiveWatch always charts Intraday with the default template interval, whatever
                // the template or the license fallback said. Only the data type and internal
                // interval change here; the interval type read just above is kept.
                if (ScripInfo.Exchange == Constants.WSGraphName.LiveWatch)
                {
                    objGraphTemplate.GRAPHData_TYPE = Constants.GraphDataType.Intraday;
                    objGraphTemplate.InternalTemplateType = Constants.DefaultTemplateInterval;
                }

                #region Change Graph
                // These locals are filled further down: the two collections during the study pass,
                // the enumerator for each walk over the template's lists, and chartDaysOption only
                // on the Historical path.
                List<string> arrAvailableStudies;
                Hashtable htActiveStudies;
                IEnumerator enumeratorGraphObjects;
                string strStudy;
                string chartDaysOption;
                // Exactly one of three request paths can run. Historical reloads when the day
                // count, data type or interval differs, or when RootContainer does not exist.
                // Other data types reload when type or interval differs. Otherwise, if this is not
                // a container load, a fresh ScripInfo is built and requested.
                if (objGraphTemplate.GRAPHData_TYPE == Constants.GraphDataType.Historical)
                {
                    // The day count of the range currently held in ChartDataInfo, plus one, is
                    // compared with iNTILE. For example, if GetNumberOfDays returns 29,
                    // historicalDays is 30, which matches an iNTILE of 30 and does not by itself
                    // force a reload.
                    int historicalDays = Utility.GetNumberOfDays(ChartDataInfo.LongChartStartDate, ChartDataInfo.LongChartEndDate, ScripInfo.Exchange) + 1;
                    // templateInterval is updated on every Historical pass, even when no reload
                    // follows.
                    templateInterval = objGraphTemplate.InternalTemplateType;
                    // A missing RootContainer forces a reload even when days, type and interval
                    // all match.
                    if (historicalDays != objGraphTemplate.iNTILE || ScripInfo.ChartTemplateDataType != objGraphTemplate.GRAPHData_TYPE || ScripInfo.InternalChartTemplateType != objGraphTemplate.InternalTemplateType || RootContainer == null)
                    {
                        // When IsLoadChartContainer is set, the Historical path sends no request
                        // and leaves ScripInfo and ChartDataInfo as they are.
                        if (!IsLoadChartContainer)
                        {
                            // The loading message is raised while ScripInfo still holds its
                            // previous type and interval.
                            GraphEvents.SetPageLoadingMsg(GraphEvents.Reference, this, ScripInfo, false, null);
                            // Storing the template's type and interval in ScripInfo makes the
                            // comparisons above match on the next call, so the same template does
                            // not trigger a second request.
                            ScripInfo.ChartTemplateDataType = objGraphTemplate.GRAPHData_TYPE;
                            ScripInfo.InternalChartTemplateType = objGraphTemplate.InternalTemplateType;
                            // BackTestTypeParam is given ScripInfo only after the new type and
                            // interval are copied in, on this path as on the others.
                            BackTestTypeParam(ScripInfo);
                            // The end date is computed first with an offset of 1; the start date
                            // below is then computed from iNTILE.
                            ChartDataInfo.LongChartEndDate = Utility.CalculateDate(ScripInfo.Exchange, 1, false);
                            // Without the ValuePricing module, and unless
                            // Block_Change_Page_For_Virtual is set, iNTILE is capped at 30 on the
                            // template itself. For example, 90 becomes 30 and stays 30 for the
                            // rest of this method, including TOC_TimeFrames at the end.
                            if (!UserInfo.DicModule.ContainsKey(Constants.eAccessModule.ValuePricing))
                            {
                                if (!Cij_Center_Activation_Info.Block_Change_Page_For_Virtual)
                                {
                                    if (objGraphTemplate.iNTILE > 30)
                                    {
                                        objGraphTemplate.ChangeIntTileValueTo(30);
                                    }
                                }
                            }
                            // The start date uses iNTILE after the cap above, so the cap takes
                            // effect here before the range is copied into ScripInfo.
                            ChartDataInfo.LongChartStartDate = Utility.CalculateDate(ScripInfo.Exchange, objGraphTemplate.iNTILE, false);
                            // An iNTILE of -1 hands over to DayTypeHistoricalData; on that path
                            // ScripInfo's dates and HistPeriod are not set here and CallForChart
                            // below is not reached.
                            if (objGraphTemplate.iNTILE == -1)
                            {
                                DayTypeHistoricalData();
                            }
                            else
                            {
                                ScripInfo.StartDate = ChartDataInfo.LongChartStartDate;
                                ScripInfo.EndDate = ChartDataInfo.LongChartEndDate;
                                ScripInfo.HistPeriod = objGraphTemplate.iNTILE;
                                // CorpActionFlag is 1 when the template is corporate-adjusted and
                                // 0 otherwise. The same mapping is repeated on every request path
                                // and again on the UI thread further down.
                                if (objGraphTemplate.isCorporateAdjusted)
                                {
                                    ScripInfo.CorpActionFlag = 1;
                                }
                                else
                                { ScripInfo.CorpActionFlag = 0; }

                                this.StatusText = Constants.ChartLoadingMessage;
                                // The chart-days option is read as a string and parsed below. A
                                // non-numeric value makes Int32.Parse throw, and the outer catch
                                // then ends the method before the request is sent.
                                chartDaysOption = CommonUtilities.GetDisplayOption(global::Pelralix.TradeTiger.Global.Subcription.ModuleManager.Reference, global::Pelralix.TradeTiger.Global.Subcription.ModuleID.Chart, Pelralix.TradeTiger.Global.Subcription.ModuleManager.Chart.ChartDays);
                                // HistPeriod takes the full iNTILE when ValuePricing is licensed,
                                // when Disable_Plugin_For_Guest is set, or when the chart-days
                                // option exceeds 30. Otherwise it is capped at 30. For example,
                                // with Block_Change_Page_For_Virtual set, iNTILE 60, no
                                // ValuePricing and option "20", HistPeriod becomes 30 and
                                // StartDate is recomputed for 30. With option "45" it stays 60.
                                if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.ValuePricing) || UserInfo.Disable_Plugin_For_Guest || (chartDaysOption != null && Int32.Parse(chartDaysOption) > 30))
                                {
                                    ScripInfo.HistPeriod = objGraphTemplate.iNTILE;
                                }
                                else if (objGraphTemplate.iNTILE > 30)
                                {
                                    ScripInfo.HistPeriod = 30;
                                    // Only ScripInfo.StartDate is narrowed to the 30-day range;
                                    // ChartDataInfo.LongChartStartDate keeps the longer start
                                    // computed above. The date is computed with
                                    // baseScrip.Exchange.
                                    ScripInfo.StartDate = Utility.CalculateDate(baseScrip.Exchange, ScripInfo.HistPeriod, false);
                                }
                                else
                                {
                                    ScripInfo.HistPeriod = objGraphTemplate.iNTILE;
                                }
                                // The request is sent with ScripInfo exactly as modified above,
                                // and the returned value is kept in ChartRequest.
                                this.ChartRequest = GraphEvents.CallForChart(GraphEvents.Reference, this, ScripInfo);
                            }
                        }
                    }
                }
                else if (ScripInfo.ChartTemplateDataType != objGraphTemplate.GRAPHData_TYPE || ScripInfo.InternalChartTemplateType != objGraphTemplate.InternalTemplateType)
                {
                    GraphEvents.SetPageLoadingMsg(GraphEvents.Reference, this, ScripInfo, false, null);
                    ScripInfo.ChartTemplateDataType = objGraphTemplate.GRAPHData_TYPE;
                    ScripInfo.InternalChartTemplateType = objGraphTemplate.InternalTemplateType;
                    BackTestTypeParam(ScripInfo);
                    // templateInterval follows the template for every type except Intraday, which
                    // keeps its earlier value.
                    if (objGraphTemplate.GRAPHData_TYPE != Constants.GraphDataType.Intraday)
                    {
                        templateInterval = objGraphTemplate.InternalTemplateType;
                    }
                    // The start date, HistPeriod and both ChartDataInfo dates are zeroed, so that
                    // no Historical range from an earlier template is carried into this request.
                    ScripInfo.StartDate = 0L;
                    ScripInfo.HistPeriod = 0;
                    if (objGraphTemplate.isCorporateAdjusted)
                    {
                        ScripInfo.CorpActionFlag = 1;
                    }
                    else
                    { ScripInfo.CorpActionFlag = 0; }
                    ChartDataInfo.LongChartStartDate = 0L;
                    ChartDataInfo.LongChartEndDate = 0L;
                    this.StatusText = Constants.ChartLoadingMessage;
                    this.ChartRequest = GraphEvents.CallForChart(GraphEvents.Reference, this, ScripInfo);
                }
                else if (!IsLoadChartContainer)
                {
                    // The exchange and scrip code are saved first because ScripInfo is replaced
                    // next. The new object carries only these two values plus the template
                    // settings, so dates and periods from earlier requests are dropped.
                    string exchange = ScripInfo.Exchange;
                    string scripCode = ScripInfo.ScripCode;
                    // The loading message is raised with the old ScripInfo, before it is replaced.
                    GraphEvents.SetPageLoadingMsg(GraphEvents.Reference, this, ScripInfo, false, null);
                    this.ScripInfo = new ChartScripInfo();
                    ScripInfo.Exchange = exchange;
                    ScripInfo.ScripCode = scripCode;
                    ScripInfo.ChartTemplateDataType = objGraphTemplate.GRAPHData_TYPE;
                    ScripInfo.InternalChartTemplateType = objGraphTemplate.InternalTemplateType;
                    if (objGraphTemplate.isCorporateAdjusted)
                    {
                        ScripInfo.CorpActionFlag = 1;
                    }
                    else
                    { ScripInfo.CorpActionFlag = 0; }
                    BackTestTypeParam(ScripInfo);
                    // Only -1 is copied into HistPeriod; any other iNTILE leaves the value a new
                    // ChartScripInfo starts with.
                    if (objGraphTemplate.iNTILE == -1)
                    {
                        ScripInfo.HistPeriod = -1;
                    }
                    if (objGraphTemplate.GRAPHData_TYPE != Constants.GraphDataType.Intraday)
                    {
                        templateInterval = objGraphTemplate.InternalTemplateType;
                    }
                    this.StatusText = Constants.ChartLoadingMessage;
                    this.ChartRequest = GraphEvents.CallForChart(GraphEvents.Reference, this, ScripInfo);
                    // Of the three request paths, only this one calls
                    // ConfirmRequestDataForLiveGraph, and it does so after the request has been
                    // sent.
                    ConfirmRequestDataForLiveGraph(ScripInfo);
                }
                #endregion

                // RootContainer can still be null here on the Historical path, because the reload
                // request does not create it at once.
                if (RootContainer != null && (RootContainer.IsLiveWatch || IsLoadChartContainer))
                {
                    // ItemActivation is called with false only for a LiveWatch root or during a
                    // container load; in every other case the root is left as it is.
                    ItemActivation(RootContainer, false);
                }
                // Convert.ToSingle throws if InternalTemplateType cannot be converted, which ends
                // the method through the outer catch. This value holds only until ChartScaleFactor
                // is set to -1 near the end.
                this.ChartScaleFactor = Convert.ToSingle(objGraphTemplate.InternalTemplateType);
                // The interval is copied into ScripInfo and BackTestTypeParam is called again
                // whichever path ran. This includes the IsLoadChartContainer case, where no
                // request was made.
                ScripInfo.InternalChartTemplateType = objGraphTemplate.InternalTemplateType;
                BackTestTypeParam(ScripInfo);
                this.isCorporateAapplied = objGraphTemplate.isCorporateAdjusted;
                this.mst_SwapInstrument = objGraphTemplate.SwapInstrument;
                this.mst_InstrumentType = objGraphTemplate.InstrumentType;
                this.MOV_Option_Flag_Multiple = objGraphTemplate.MovOpt;
                this.GraphNameMultiple = objGraphTemplate.GrpName;
                this.GraphColorThemeMultiple = objGraphTemplate.GrpColorTheme;
                this.CommodityChartSlabMultiple = objGraphTemplate.CommoditySlabTotal;
                this.TradeOffsetMultiple = objGraphTemplate.Tradeoffset;
                this.MiscDesignMultiple = objGraphTemplate.MiscDesign;
                // A template with no ShowToolBar value shows the toolbar. The chained assignment
                // sets the menu check and ShowToolBarMultiple to the same value.
                this.ShowToolBarMultiple = toolStripShowToolMenu.Checked = objGraphTemplate.ShowToolBar.HasValue ? objGraphTemplate.ShowToolBar.Value : true;

                // When called off the UI thread, only RefreshCorporateActionMenu is marshalled,
                // and it is run synchronously. The corporate-action menu text, the indicator panel
                // grouping and the header registration below run only when already on the UI
                // thread.
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(RefreshCorporateActionMenu));
                }
                else
                {
                    // The menu check, the flag and the menu text all follow isCorporateAdjusted.
                    // When not applied, the menu offers to apply corporate actions; when applied,
                    // it offers to remove them.
                    mnuGraph_AdjustCorpAction.Checked = objGraphTemplate.isCorporateAdjusted;
                    ScripInfo.CorpActionFlag = objGraphTemplate.isCorporateAdjusted ? 1 : 0;
                    if (!mnuGraph_AdjustCorpAction.Checked)
                    {
                        mnuGraph_AdjustCorpAction.Text = Constants.ApplyCorpActionText;
                    }
                    else
                    {
                        mnuGraph_AdjustCorpAction.Text = Constants.RemoveCorpActionText;
                    }
                    // The GraphBaseContainer is taken from three levels of first children below
                    // this control. If that chain yields another type, the cast gives null and the
                    // grouping and header steps are skipped.
                    GraphBaseContainer graphBase = GetImmediateChild(GetImmediateChild(GetImmediateChild(this))) as GraphBaseContainer;
                    if (graphBase != null)
                    {
                        // The panel position picks which study panel's controls are regrouped. A
                        // position matching none of the four constants regroups nothing.
                        if (objGraphTemplate.IndicatorPanelPosition == Constants.Left)
                        {
                            groupIndicatorsinReverseOrder(graphBase.ChartContentContainer.StudyPanelLeftContainer.Controls, graphBase.toolStripChartToolsMenuVisible);
                        }
                        else if (objGraphTemplate.IndicatorPanelPosition == Constants.Right)
                        {
                            groupIndicatorsinReverseOrder(graphBase.ChartContentContainer.StudyPanelRightContainer.Controls, graphBase.toolStripChartToolsMenuVisible);
                        }
                        else if (objGraphTemplate.IndicatorPanelPosition == Constants.Top)
                        {
                            groupIndicatorsinReverseOrder(graphBase.ChartContentContainer.StudyPanelTopContainer.Controls, graphBase.toolStripChartToolsMenuVisible);
                        }
                        else if (objGraphTemplate.IndicatorPanelPosition == Constants.Bottom)
                        {
                            groupIndicatorsinReverseOrder(graphBase.ChartContentContainer.StudyPanelBottomContainer.Controls, graphBase.toolStripChartToolsMenuVisible);
                        }
                        // Unlike the synchronous Invoke above, BeginInvoke queues
                        // RegisterOpeningOrderInGraphBase, so in that case header registration
                        // happens after this method has moved on.
                        if (graphBase.InvokeRequired)
                        {
                            this.BeginInvoke(new MethodInvoker(RegisterOpeningOrderInGraphBase));
                        }
                        else
                        {
                            graphBase.RegisterOpeningOrderInChartHeader(BackgroundStyleManager.Current.HeaderColor);
                        }
                    }
                }

                // For each designer, three separate checks run: it is the main chart, the volume
                // control, or a compare chart. Several can apply to one designer.
                foreach (GraphDesigner graph in graphInstContainer.Values)
                {
                    // The designer's Name is compared with the GraphName of the main chart
                    // designer, so this also matches when the main chart currently has a
                    // chart-type-specific name.
                    if (graph.Name == GetGraphDesigner(Constants.ChartControl).GraphName)
                    {
                        int cnt = 0;
                        // Every template entry is scanned. When several entries match, the last
                        // one sets the pens.
                        while (cnt < objGraphTemplate.arr_New.Count)
                        {
                            #region set pivot lines default color
                            // Default pivot colours are applied only when R1's colour has all four
                            // ARGB components at zero, as an unset Color has. R1 alone decides for
                            // all seven lines.
                            if (objGraphTemplate.arr_New[cnt].GraphSt_New == WinFormChartConstant.GraphType.PivotStudy)
                            {
                                Pelralix.TradeTiger.Indicators.PivotStudy p = (objGraphTemplate.arr_New[cnt].MyGraph as Pelralix.TradeTiger.Indicators.PivotStudy);
                                if (p != null)
                                {
                                    StudyLine sLine = p.R1;
                                    if (sLine != null)
                                    {
                                        Color pivotColor = sLine.Color;
                                        if (pivotColor.A == 0 && pivotColor.R == 0 && pivotColor.G == 0 && pivotColor.B == 0)
                                        {
                                            p.R1.LineColor = BackgroundStyleManager.Current.Pivot_R1_Color;
                                            p.R2.LineColor = BackgroundStyleManager.Current.Pivot_R2_Color;
                                            p.R3.LineColor = BackgroundStyleManager.Current.Pivot_R3_Color;
                                            p.PP.LineColor = BackgroundStyleManager.Current.Pivot_PP_Color;
                                            p.S1.LineColor = BackgroundStyleManager.Current.Pivot_S1_Color;
                                            p.S2.LineColor = BackgroundStyleManager.Current.Pivot_S2_Color;
                                            p.S3.LineColor = BackgroundStyleManager.Current.Pivot_S3_Color;
                                        }
                                    }
                                }
                            }
                            #endregion

                            #region UpDownBar upColor and downColor Pen Setter
                            GraphObject go = objGraphTemplate.arr_New[cnt];
                            // The up and down pens of the main designer come from entries for the
                            // main chart, Heikin Ashi or Renko, whichever of these comes last in
                            // the list.
                            if (go.ControlName_New == Constants.ChartControl || go.ControlName_New == Constants.HeikinAshiChart || go.ControlName_New == Constants.RenkoChart)
                            {
                                graph.upPen.Color = go.UpColor_New;
                                graph.dnPen.Color = go.DnColor_New;
                                graph.upPen.Width = go.UpWidth_New;
                                graph.dnPen.Width = go.DnWidth_New;
                                // When neither border colour is set, both take their fill colours,
                                // and the defaults are stored on the entry itself. The two Value
                                // reads below require either both colours set or neither; if only
                                // one is set, Value throws and the outer catch ends the method.
                                if (!go.UpBorderColor_New.HasValue && !go.DnBorderColor_New.HasValue)
                                {
                                    go.UpBorderColor_New = new Color?(go.UpColor_New);
                                    go.DnBorderColor_New = new Color?(go.DnColor_New);
                                }
                                graph.upBorderPen.Color = go.UpBorderColor_New.Value;
                                graph.dnBorderPen.Color = go.DnBorderColor_New.Value;
                            }
                            #endregion
                            cnt++;
                        }
                    }
                    // similarly for the volume............
                    if (graph.Name == Constants.VolumeControl)
                    {
                        int count = 0;
                        while (count < objGraphTemplate.arr_New.Count)
                        {
                            if (objGraphTemplate.arr_New[count].ControlName_New == Constants.VolumeControl)
                            {
                                graph.volPen.Color = objGraphTemplate.arr_New[count].UpColor_New;
                                graph.volPen.Width = objGraphTemplate.arr_New[count].UpWidth_New;
                                graph.upPen.Color = objGraphTemplate.arr_New[count].UpColor_New;
                                graph.upPen.Width = objGraphTemplate.arr_New[count].UpWidth_New;
                            }
                            count++;
                        }
                    }
                    // Compare-chart pens are matched by the designer's graphType, not its name,
                    // and take the colours of the last CompareChart entry.
                    if (graph.graphType == WinFormChartConstant.GraphType.CompareChart)
                    {
                        int count = 0;
                        while (count < objGraphTemplate.arr_New.Count)
                        {
                            if (objGraphTemplate.arr_New[count].GraphSt_New == WinFormChartConstant.GraphType.CompareChart)
                            {
                                graph.comparePenUp.Color = objGraphTemplate.arr_New[count].UpColor_New;
                                graph.comparePenDn.Color = objGraphTemplate.arr_New[count].DnColor_New;
                            }
                            count++;
                        }
                    }
                }

                // This check uses GraphSt_New as loaded with the template, because the switch that
                // sets graph types runs later. With no Volume entry, an existing volume tab is
                // removed.
                if (objGraphTemplate.arr_New.Count(z => z.GraphSt_New == WinFormChartConstant.GraphType.Volume) == 0)
                {
                    if (graphInstContainer.ContainsKey(Constants.VolumeControl))
                    {
                        RemoveAreaDockedTab(Constants.VolumeControl);
                    }
                }

                // The option panel takes the configured height only when MOV_Option_Flag_Multiple
                // is set; otherwise it is collapsed to 0.
                if (MOV_Option_Flag_Multiple)
                {
                    this.OptionPanelHeight = ChartProperties.OptionPanelHeight;
                }
                else
                {
                    this.OptionPanelHeight = 0;
                }

                // manage availablestudies... this we need for the global studyinstances.
                arrAvailableStudies = new List<string>();
                // htActiveStudies is keyed by ControlName_New. Hashtable.Add throws on a duplicate
                // key, so two entries reaching an Add with the same control name end the method
                // through the outer catch.
                htActiveStudies = new Hashtable();
                // Every designer except the main chart, volume, Renko and Heikin Ashi is treated
                // as a study. The names are collected first and removed in a second loop, because
                // removing entries while enumerating graphInstContainer.Values would throw.
                foreach (GraphDesigner graph in graphInstContainer.Values)
                {
                    if (graph.Name != Constants.ChartControl && graph.Name != Constants.VolumeControl && graph.Name != Constants.RenkoChart && graph.Name != Constants.HeikinAshiChart)
                    {
                        arrAvailableStudies.Add(graph.Name);
                    }
                }

                int index = 0;
                while (index < arrAvailableStudies.Count)
                {
                    if (graphInstContainer.ContainsKey(arrAvailableStudies[index]))
                    {
                        bool isRemoved = graphInstContainer.Remove(arrAvailableStudies[index]);
                    }
                    index++;
                }

                // Without the Commodity module, CommodityChart entries are dropped from the
                // template. The ToList copy lets the callback remove items from arr_New without
                // changing the sequence being handed over.
                if (!UserInfo.DicModule.ContainsKey(Constants.eAccessModule.Commodity))
                {
                    IEnumerable<GraphObject> filterTotalCommodityCounts = objGraphTemplate.arr_New.Where(a => a.GraphSt_New == WinFormChartConstant.GraphType.CommodityChart);
                    List<GraphObject> tempFilterTotalCommodityCounts = filterTotalCommodityCounts.ToList();
                    GraphObject.DeleteResourceHandler(tempFilterTotalCommodityCounts,
                            item =>
                            {
                                objGraphTemplate.arr_New.Remove(item);
                            });
                }

                // Entries are processed in ascending Order_New; OrderBy is stable, so entries with
                // the same order keep their list order.
                enumeratorGraphObjects = objGraphTemplate.arr_New.OrderBy(t => t.Order_New).GetEnumerator();
                while (enumeratorGraphObjects.MoveNext())
                {
                    GraphObject go = (GraphObject)enumeratorGraphObjects.Current;
                    string indName;
                    // Graph types are assigned by control name. The main chart is switched to Line
                    // only for LiveWatch and otherwise keeps the type from the template.
                    switch (go.ControlName_New)
                    {
                        case Constants.VolumeControl:
                            GraphAppearanceMultiObj.SetTypeForNewUpDownBarChart(go,
                                          WinFormChartConstant.GraphType.Volume);
                            break;
                        case Constants.ChartControl:
                            {
                                if (ScripInfo.Exchange == Constants.WSGraphName.LiveWatch)
                                {
                                    GraphAppearanceMultiObj.SetTypeForNewUpDownBarChart(go,
                                        WinFormChartConstant.GraphType.Line);
                                }
                                break;
                            }
                        case Constants.VolumePlusControl:
                            GraphAppearanceMultiObj.SetTypeForNewUpDownBarChart(go,
                                      WinFormChartConstant.GraphType.VolumePlus);
                            break;
                        // Filled candle and Heikin Ashi entries both get the HeikinAshi graph type
                        // and select the HeikinAshi toolbar chart type.
                        case Constants.FilledCandleChart:
                        case Constants.HeikinAshiChart:
                            GraphAppearanceMultiObj.SetTypeForNewUpDownBarChart(go,
                                WinFormChartConstant.GraphType.HeikinAshi);
                            ToolbarSelectedChartType(WinFormChartConstant.ChartType.HeikinAshi);
                            break;
                        case Constants.RenkoChart:
                            GraphAppearanceMultiObj.SetTypeForNewUpDownBarChart(go,
                                WinFormChartConstant.GraphType.RenkoChart);
                            ToolbarSelectedChartType(WinFormChartConstant.ChartType.RenkoChart);
                            break;
                        // Other entries are matched by the part of GraphName_New before the first
                        // '(', or by the whole name when there is none. For example, "RSI(14)"
                        // gives "RSI" and the RSI type. Matching is exact, so "RSI (14)" gives
                        // "RSI " and reaches the not-found case.
                        default:
                            {
                                indName = String.Empty;
                                if ((go.GraphName_New).IndexOf('(') >= 0)
                                {
                                    indName = go.GraphName_New.Substring(0, (go.GraphName_New).IndexOf('('));
                                }
                                else
                                {
                                    indName = go.GraphName_New;
                                }
                                // Most studies accept either the literal name or an alias
                                // constant. Some, such as PRICE RELATIVE, PIVOT LINES, VWAP and
                                // TRIX, match only their literal name.
                                switch (indName)
                                {
                                    case "AVERAGE":
                                    case Constants.AverageAlias:
                                        GraphAppearanceMultiObj.SetTypeForNewUpDownBarChart(go,
                                        WinFormChartConstant.GraphType.Average);
                                        break;
                                    case "DOUBLE AVERAGE":
                                        GraphAppearanceMultiObj.SetTypeForNewUpDownBarChart(go,
                                        WinFormChartConstant.GraphType.DoubleAverage);
                                        break;
                                    case "BOLLINGAR BAND":
                                    case Constants.BollingarAlias:
                                    case Constants.BollingarAlias2:
                                        GraphAppearanceMultiObj.SetTypeForNewUpDownBarChart(go,
                                        WinFormChartConstant.GraphType.Bollingar);
                                        break;
                                    case "COMPARE CHART":
                                    case Constants.CompareChartAlias:
                                        GraphAppearanceMultiObj.SetTypeForNewUpDownBarChart(go,
                                        WinFormChartConstant.GraphType.CompareChart);
                                        break;
                                    case "KST":
                                    case Constants.KSTAlias:
                                        GraphAppearanceMultiObj.SetTypeForNewUpDownBarChart(go,
                                        WinFormChartConstant.GraphType.KST);
                                        break;
                                    case "MOVINGAVG MACDLINE":
                                    case Constants.MACDAlias:
                                        GraphAppearanceMultiObj.SetTypeForNewUpDownBarChart(go,
                                        WinFormChartConstant.GraphType.MACD);
                                        break;
                                    case "MOVINGAVG MACDHISTOGRAM":
                                    case Constants.MACDHistogramAlias:
                                        GraphAppearanceMultiObj.SetTypeForNewUpDownBarChart(go,
                                        WinFormChartConstant.GraphType.MACDHistogram);
                                        break;
                                    case "RSI":
                                    case Constants.RSIAlias:
                                        GraphAppearanceMultiObj.SetTypeForNewUpDownBarChart(go,
                                        WinFormChartConstant.GraphType.RSI);
                                        break;
                                    case "ROC":
                                    case Constants.ROCAlias:
                                        GraphAppearanceMultiObj.SetTypeForNewUpDownBarChart(go,
                                        WinFormChartConstant.GraphType.ROC);
                                        break;
                                    case "STOCHASTIC":
                                    case Constants.StochasticAlias:
                                        GraphAppearanceMultiObj.SetTypeForNewUpDownBarChart(go,
                                        WinFormChartConstant.GraphType.Stochastic);
                                        break;
                                    case "ADX":
                                    case Constants.ADXAlias:
                                        GraphAppearanceMultiObj.SetTypeForNewUpDownBarChart(go,
                                        WinFormChartConstant.GraphType.ADX);
                                        break;
                                    case "CCI":
                                    case Constants.CCIAlias:
                                        GraphAppearanceMultiObj.SetTypeForNewUpDownBarChart(go,
                                        WinFormChartConstant.GraphType.CCI);
                                        break;
                                    case "ATR":
                                    case Constants.ATRAlias:
                                        GraphAppearanceMultiObj.SetTypeForNewUpDownBarChart(go,
                                        WinFormChartConstant.GraphType.ATR);
                                        break;
                                    case "SUPERTREND":
                                    case Constants.SuperTrendAlias:
                                        GraphAppearanceMultiObj.SetTypeForNewUpDownBarChart(go,
                                        WinFormChartConstant.GraphType.SuperTrend);
                                        break;
                                    case "SAR":
                                    case Constants.ParabolicSarAlias:
                                        GraphAppearanceMultiObj.SetTypeForNewUpDownBarChart(go,
                                        WinFormChartConstant.GraphType.ParabolicSar);
                                        break;
                                    case "PRICE RELATIVE":
                                        GraphAppearanceMultiObj.SetTypeForNewUpDownBarChart(go,
                                        WinFormChartConstant.GraphType.PR);
                                        break;
                                    case "XLT IV ANALYSIS":
                                    case Constants.XLTIVAnalysisAlias:
                                        GraphAppearanceMultiObj.SetTypeForNewUpDownBarChart(go,
                                        WinFormChartConstant.GraphType.XLTIVAnalysis);
                                        break;
                                    case "THREE LEVEL ZZ SEMAPHORE":
                                    case Constants.SemaphoreAlias:
                                        GraphAppearanceMultiObj.SetTypeForNewUpDownBarChart(go,
                                        WinFormChartConstant.GraphType.ThreeLevelZZSemafor);
                                        break;
                                    case "GANN HILO ACTIVATOR":
                                    case Constants.GannHiloAlias:
                                        GraphAppearanceMultiObj.SetTypeForNewUpDownBarChart(go,
                                        WinFormChartConstant.GraphType.GannHilo);
                                        break;
                                    case "KELTNER CHANNEL":
                                    case Constants.KeltnerChannelAlias:
                                         GraphAppearanceMultiObj.SetTypeForNewUpDownBarChart(go,
                                        WinFormChartConstant.GraphType.KeltnerChannel);
                                        break;
                                    case "BULL & BEAR MACD":
                                    case Constants.BBMACDAlias:
                                        GraphAppearanceMultiObj.SetTypeForNewUpDownBarChart(go,
                                        WinFormChartConstant.GraphType.BBMACD);
                                        break;
                                    case "CHANDE MOMENTUM OSCILLATOR":
                                        GraphAppearanceMultiObj.SetTypeForNewUpDownBarChart(go,
                                        WinFormChartConstant.GraphType.CMO);
                                        break;
                                    case "AWESOME OSCILLATOR":
                                    case Constants.AwesomeOscillatorAlias:
                                        GraphAppearanceMultiObj.SetTypeForNewUpDownBarChart(go,
                                        WinFormChartConstant.GraphType.AGO);
                                        break;
                                    case "HIGH LOW MARKER":
                                    case Constants.HLMarkerAlias:
                                        GraphAppearanceMultiObj.SetTypeForNewUpDownBarChart(go,
                                        WinFormChartConstant.GraphType.HLMarker);
                                        break;
                                    case "MARK FUND FLOW INDEX":
                                    case Constants.MFIAlias:
                                        GraphAppearanceMultiObj.SetTypeForNewUpDownBarChart(go,
                                        WinFormChartConstant.GraphType.MFI);
                                        break;
                                    case "PRICE VOL TREND":
                                    case Constants.PVTAlias:
                                        GraphAppearanceMultiObj.SetTypeForNewUpDownBarChart(go,
                                        WinFormChartConstant.GraphType.PVT);
                                        break;
                                    case "BORING CANDLE":
                                    case Constants.BoringCandleAlias:
                                    case Constants.BoringCandleAlias2:
                                        GraphAppearanceMultiObj.SetTypeForNewUpDownBarChart(go,
                                        WinFormChartConstant.GraphType.BoringCandle);
                                        break;
                                    case "PIVOT LINES":
                                        GraphAppearanceMultiObj.SetTypeForNewUpDownBarChart(go,
                                        WinFormChartConstant.GraphType.PivotStudy);
                                        break;
                                    case "DERIVATIVE ATR BANDS":
                                        GraphAppearanceMultiObj.SetTypeForNewUpDownBarChart(go,
                                        WinFormChartConstant.GraphType.DATR);
                                        break;
                                    case "ICHIMOKU": 
                                        GraphAppearanceMultiObj.SetTypeForNewUpDownBarChart(go,
                                        WinFormChartConstant.GraphType.Ichimoku);
                                        break;
                                    case "TRIX":
                                        GraphAppearanceMultiObj.SetTypeForNewUpDownBarChart(go,
                                       WinFormChartConstant.GraphType.Trix);
                                        break;
                                    case "MOVING AVERAGE HIGH LOW":
                                    case Constants.MovingAverageHighLowAlias:
                                        GraphAppearanceMultiObj.SetTypeForNewUpDownBarChart(go,
                                       WinFormChartConstant.GraphType.MovingAverageHighLow);
                                        break;
                                    case "ELDER RAY BULL POWER": 
                                    case Constants.ElderRayBullAlias:
                                        GraphAppearanceMultiObj.SetTypeForNewUpDownBarChart(go,
                                      WinFormChartConstant.GraphType.ElderRayBull);
                                        break;
                                    case "ELDER RAY BEAR POWER":
                                    case Constants.ElderRayBearAlias:
                                        GraphAppearanceMultiObj.SetTypeForNewUpDownBarChart(go,
                                      WinFormChartConstant.GraphType.ElderRayBear);
                                        break;
                                    case "VORTEX":
                                        GraphAppearanceMultiObj.SetTypeForNewUpDownBarChart(go,
                                        WinFormChartConstant.GraphType.Vortex);
                                        break;
                                    case "WILLIAM'S R":
                                    case Constants.WilliamRAlias:
                                        GraphAppearanceMultiObj.SetTypeForNewUpDownBarChart(go,
                                        WinFormChartConstant.GraphType.WilliamR);
                                        break;
                                    case "ULTIMATE OSCILLATOR":
                                    case Constants.UltimateOscillatorAlias:
                                        GraphAppearanceMultiObj.SetTypeForNewUpDownBarChart(go,
                                        WinFormChartConstant.GraphType.UltimateOscillator);
                                        break;
                                    case "STOCHASTIC RSI":
                                        GraphAppearanceMultiObj.SetTypeForNewUpDownBarChart(go,
                                        WinFormChartConstant.GraphType.StochRSI);
                                        break;
                                    case "DONCHIAN CHANNEL":
                                    case Constants.DonchianChannelAlias:
                                        GraphAppearanceMultiObj.SetTypeForNewUpDownBarChart(go,
                                        WinFormChartConstant.GraphType.DonchianChannel);
                                        break;
                                    case "VWAP":
                                        GraphAppearanceMultiObj.SetTypeForNewUpDownBarChart(go,
                                        WinFormChartConstant.GraphType.VWAP);
                                        break;
                                    case "VWAP-TRADITIONAL":
                                        GraphAppearanceMultiObj.SetTypeForNewUpDownBarChart(go,
                                        WinFormChartConstant.GraphType.VWAPTraditional);
                                        break;
                                    case "PE BAND":
                                    case Constants.PEBandAlias:
                                        GraphAppearanceMultiObj.SetTypeForNewUpDownBarChart(go,
                                        WinFormChartConstant.GraphType.PEBand);
                                        break;
                                    case "XLT ZONE ANALYSIS":
                                    case Constants.XLTZoneAnalysisAlias:
                                        GraphAppearanceMultiObj.SetTypeForNewUpDownBarChart(go,
                                        WinFormChartConstant.GraphType.XLTZoneAnalysis);
                                        break;
                                    case "TZI CANDLE":
                                        GraphAppearanceMultiObj.SetTypeForNewUpDownBarChart(go,
                                        WinFormChartConstant.GraphType.TZICandle);
                                        break;
                                    case "TZI PLUS":
                                        GraphAppearanceMultiObj.SetTypeForNewUpDownBarChart(go,
                                        WinFormChartConstant.GraphType.TZIPlus);
                                        break;
                                    case "TREND INDICATOR":
                                        GraphAppearanceMultiObj.SetTypeForNewUpDownBarChart(go,
                                        WinFormChartConstant.GraphType.TrendIndicator);
                                        break;
                                    // An unknown name leaves GraphSt_New as loaded, reports
                                    // StudyNotFoundMessage followed by the name, and lets the
                                    // entry go on through the steps below.
                                    default:
                                        GeneralEvents.SendStatusMessage(GeneralEvents.Reference, this, string.Concat(Constants.StudyNotFoundMessage, indName));
                                        break;
                                }
                                break;
                            }

                    }

                    // ChangeChartType is called with the entry's graph type name when the main
                    // designer's GraphName is no longer the plain chart control name.
                    if (go.ControlName_New == Constants.ChartControl)
                    {
                        if (go.ControlName_New != GetGraphDesigner(go.ControlName_New).GraphName)
                        {
                            ChangeChartType(go.GraphSt_New.ToString());
                        }
                    }
                    // Main chart and volume entries whose designer exists get order, offset, study
                    // flag, border style and graph type copied onto the designer. A type of None
                    // is turned into Line first, so the designer never gets None from here.
                    if (go.ControlName_New == Constants.ChartControl || go.ControlName_New == Constants.VolumeControl)
                    {
                        if (graphInstContainer.ContainsKey(go.ControlName_New))
                        {
                            GraphDesigner myGraph = graphInstContainer[go.ControlName_New];
                            myGraph.Order = go.Order_New;
                            myGraph.intOffset = go.Indent_New;
                            myGraph.IsStudy = go.IsStudy;
                            myGraph.formBorderStyle = go.BorderStyle_New;
                            if (go.GraphSt_New == WinFormChartConstant.GraphType.None)
                            {
                                GraphAppearanceMultiObj.SetTypeForNewUpDownBarChart(go,
                                WinFormChartConstant.GraphType.Line);
                            }
                            myGraph.graphType = go.GraphSt_New;
                            // For the main chart and volume, the value stored is the control name
                            // itself; for studies it is the result of GetLiveDataForIndicator.
                            htActiveStudies.Add(go.ControlName_New, go.ControlName_New);
                            // A template with no ShowBidPanel value shows the bid panel. The
                            // height is 18 when shown and 0 when hidden, and it is recomputed,
                            // with the same result, for each chart or volume entry.
                            if (objGraphTemplate.ShowBidPanel.HasValue)
                            {
                                mnuBidPanel.Checked = objGraphTemplate.ShowBidPanel.Value;
                            }
                            else
                            {
                                mnuBidPanel.Checked = true;
                            }
                            if (mnuBidPanel.Checked)
                            {
                                BidPanelHeight = 18;
                            }
                            else
                            {
                                BidPanelHeight = 0;
                            }
                            // The volume menu follows the designer's IsVisible rather than any
                            // value in the template.
                            if (go.ControlName_New == Constants.VolumeControl)
                            {
                                mnuVolume.Checked = myGraph.IsVisible;
                                if (mnuVolume.Checked)
                                {
                                    mnuVolume.Text = Constants.HideVolumeText;
                                }
                                else
                                {
                                    mnuVolume.Text = Constants.ShowVolumeText;
                                }
                            }
                            // The continue skips the Heikin Ashi and study handling for these
                            // entries. A chart or volume entry whose designer is missing falls
                            // through to the checks below.
                            continue;
                        }
                    }
                    // Heikin Ashi entries turn on Heikin Ashi mode, refresh the chart type and are
                    // recorded as active, without the study handling.
                    if (go.ControlName_New == Constants.HeikinAshiChart)
                    {
                        EnableHeikinAshi();
                        RefreshChartType();
                        htActiveStudies.Add(go.ControlName_New, go.ControlName_New);
                    }
                    else if (go.IsStudy)
                    {
                        // s and indicator come from the entry's MyGraph. If the cast fails, the
                        // error is logged, s stays null and indicator stays empty, and the entry
                        // is then handled by the default-indicator case below.
                        IStudy s = null;
                        string indicator = string.Empty;
                        try
                        {
                            if (go.MyGraph != null)
                            {
                                s = (IStudy)go.MyGraph;
                                if (s != null)
                                {
                                    indicator = s.ShortName;
                                }
                            }

                        }
                        catch (InvalidCastException ex)
                        {
                            // Both catch blocks log with the same fixed tag prefix, and processing
                            // of the entry goes on.
                            GeneralEvents.TT_ExceptionIt(GeneralEvents.Reference, this, string.Concat("CreateFrontGraphObject.204", ex.Message, ".", ex.StackTrace));
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.TT_ExceptionIt(GeneralEvents.Reference, this, string.Concat("CreateFrontGraphObject.204", ex.Message, ".", ex.StackTrace));
                        }
                        // Renko is recognised by the study's ShortName. Its settings are copied
                        // from the template's study into the shared Renko study that CollectAll
                        // returns.
                        if (indicator == Constants.RenkoChart)
                        {
                            isRenkoIntervalChanged = true;

                            // Start: Set Lines Color and Width
                            IStudy myRStudy = CollectAll.GetExactStudy(Constants.StudyType.Renko);
                            // PAR1 and PAR4 are copied as given, PAR2 is copied as a string, and
                            // PAR5 is copied as a float. When PAR2 equals RENKO_ATR, PAR3 comes
                            // from the template; for any other PAR2, PAR3 is the brick size
                            // computed just below.
                            if (myRStudy != null)
                            {
                                myRStudy.Settings = GraphSetAllSettings.DefaultIndiSettings;
                                float intervalLineWidth = 0f;
                                // A secondary chart computes the brick size from rdata; a primary
                                // chart passes false and null instead.
                                if (go.IsSecondaryChart)
                                {
                                    intervalLineWidth = ofrmStudy.CalculateRenkoBrickSize(Convert.ToString(Variables.Parameter(((IStudy)go.MyGraph).Constants, Variables.PAR1)), Convert.ToString(Variables.Parameter(((IStudy)go.MyGraph).Constants, Variables.PAR4)), go.IsSecondaryChart, rdata, decimal.Zero);
                                }
                                else
                                {
                                    intervalLineWidth = ofrmStudy.CalculateRenkoBrickSize(Convert.ToString(Variables.Parameter(((IStudy)go.MyGraph).Constants, Variables.PAR1)), Convert.ToString(Variables.Parameter(((IStudy)go.MyGraph).Constants, Variables.PAR4)), false, null, decimal.Zero);
                                }

                                bool Is_RType = Variables.SetParameter(myRStudy.Constants, Variables.PAR2, Variables.ConvertTo(typeof(string), Convert.ToString(Variables.Parameter(((IStudy)go.MyGraph).Constants, Variables.PAR2))));
                                bool Is_Rperiod = Variables.SetParameter(myRStudy.Constants, Variables.PAR1, Variables.ConvertTo(typeof(int), Convert.ToString(Variables.Parameter(((IStudy)go.MyGraph).Constants, Variables.PAR1))));
                                bool Is_RBasedOn = Variables.SetParameter(myRStudy.Constants, Variables.PAR4, Variables.ConvertTo(typeof(string), Convert.ToString(Variables.Parameter(((IStudy)go.MyGraph).Constants, Variables.PAR4))));
                                if (Convert.ToString(Variables.Parameter(((IStudy)go.MyGraph).Constants, Variables.PAR2)) == Constants.RENKO_ATR)
                                {
                                    bool Is_IntervalLineWidth1 = Variables.SetParameter(myRStudy.Constants, Variables.PAR3, Variables.ConvertTo(typeof(float), Convert.ToString(Variables.Parameter(((IStudy)go.MyGraph).Constants, Variables.PAR3))));
                                }
                                else
                                {
                                    bool Is_IntervalLineWidth1 = Variables.SetParameter(myRStudy.Constants, Variables.PAR3, Variables.ConvertTo(typeof(float), intervalLineWidth));
                                }
                                bool Is_MaxMinTextColor = Variables.SetParameter(myRStudy.Constants, Variables.PAR5, Variables.ConvertTo(typeof(float), Convert.ToString(Variables.Parameter(((IStudy)go.MyGraph).Constants, Variables.PAR5))));

                                // MyGraph is replaced by the shared study only when that study is
                                // visible. The parameter reads below use whichever object MyGraph
                                // then holds.
                                if (myRStudy.IsVisible)
                                {
                                    go.MyGraph = myRStudy;
                                }
                                if (indicator == null)
                                {
                                    indicator = myRStudy.ShortName;
                                }
                            }

                            // Start: Renko Studies
                            if (go.ControlName_New == Constants.RenkoChart)
                            {
                                // The Renko style combo shows index 1 for RENKO_ATR and index 0
                                // for any other PAR2 value.
                                if (Convert.ToString(Variables.Parameter(((IStudy)go.MyGraph).Constants, Variables.PAR2)) == Constants.RENKO_ATR)
                                {
                                    ofrmStudy.cmbRenkoStyle.SelectedIndex = 1;
                                }
                                else
                                {
                                    ofrmStudy.cmbRenkoStyle.SelectedIndex = 0;
                                }

                                // Convert.ToInt32 on PAR1 is outside the inner try, so a
                                // non-numeric value ends the method through the outer catch.
                                Rperiod = Convert.ToInt32(Variables.Parameter(((IStudy)go.MyGraph).Constants, Variables.PAR1));
                                Rtype = Convert.ToString(Variables.Parameter(((IStudy)go.MyGraph).Constants, Variables.PAR2));
                                // isRenkoInWatch is set before RefreshChartType, so the refresh
                                // sees Renko as active.
                                isRenkoInWatch = true;
                                RefreshChartType();
                                htActiveStudies.Add(go.ControlName_New, go.ControlName_New);
                            }
                            // End: Renko Studies
                        }
                        else
                        {
                            // A VWAP-traditional study is requested and recorded only when the
                            // base exchange is AnalyticalWatch or WagnerWatch. Anywhere else it
                            // gets no live data here and no htActiveStudies entry.
                            if (s != null && s.Study == Constants.StudyType.VWAPTraditional)
                            {
                                if ((baseScrip.Exchange == OngMDIAppContainerID.AnalyticalWatch) || (baseScrip.Exchange == OngMDIAppContainerID.WagnerWatch))
                                {
                                    htActiveStudies.Add(go.ControlName_New, GetLiveDataForIndicator(go, indicator, criteria));
                                }
                            }
                            else if (s != null)
                            {
                                // For any other study, the value stored under the control name is
                                // whatever GetLiveDataForIndicator returns for that study's short
                                // name.
                                htActiveStudies.Add(go.ControlName_New, GetLiveDataForIndicator(go, indicator, criteria));
                            }
                            else
                            {
                                // With no IStudy, the default indicator name is used with the
                                // given criteria.
                                htActiveStudies.Add(go.ControlName_New, GetLiveDataForIndicator(go, Constants.DefaultIndicatorName, criteria));
                            }
                        }
                    }
                }

                // In this second pass, non-study entries other than MACDBuySell get HTList_New
                // filled from htActiveStudies and their live data requested. The pass walks
                // arr_New in list order, not by Order_New.
                strStudy = string.Empty;
                DataTable studyTable = GetStudyDataTable(false);
                enumeratorGraphObjects = objGraphTemplate.arr_New.GetEnumerator();
                while (enumeratorGraphObjects.MoveNext())
                {
                    // Each entry has its own try, so one failing entry is logged and the rest are
                    // still processed.
                    try
                    {
                        GraphObject tmp = (GraphObject)enumeratorGraphObjects.Current;
                        // A command name with no entry in htActiveStudies makes the Hashtable
                        // indexer return null, and that null is what ConvertHashTableToList
                        // receives.
                        string cmdName = GetClonedCmdName(tmp.ScripToken_New);
                        if (!tmp.IsStudy)
                        {
                            if (tmp.GraphName_New != Constants.WSGraphName.MACDBuySell)
                            {
                                Pelralix.TradeTiger.Indicators.IStudy stdy = null;
                                string indicator = string.Empty;
                                try
                                {
                                    stdy = (Pelralix.TradeTiger.Indicators.IStudy)tmp.MyGraph;
                                    if (stdy != null)
                                    {
                                        indicator = stdy.ShortName;
                                    }
                                }
                                catch (InvalidCastException ex)
                                {
                                    GeneralEvents.TT_ExceptionIt(GeneralEvents.Reference, this, string.Concat("CreateFrontGraphObject.204", ex.Message, ".", ex.StackTrace));
                                }
                                catch (Exception ex)
                                {
                                    GeneralEvents.TT_ExceptionIt(GeneralEvents.Reference, this, string.Concat("CreateFrontGraphObject.204", ex.Message, ".", ex.StackTrace));
                                }
                                tmp.HTList_New = ConvertHashTableToList(htActiveStudies[cmdName]);
                                if (stdy != null)
                                {
                                    // When LstStudies is not empty and the study key is not in it,
                                    // continue skips the live-data call and the pivot flag;
                                    // HTList_New has already been set. An empty key or an empty
                                    // list applies no filter.
                                    strStudy = GetStudyKey(tmp.GraphName_New);
                                    if (!String.IsNullOrEmpty(strStudy))
                                    {
                                        if (WinFormChartConstant.LstStudies.Count > 0)
                                        {
                                            if (!WinFormChartConstant.LstStudies.Contains(strStudy)) continue;
                                        }
                                    }
                                    string studyData = GetLiveDataForIndicator(tmp, indicator, criteria);
                                }
                                else
                                {
                                    // Entries with no IStudy ask for live data under the default
                                    // indicator name.
                                    string studyData = GetLiveDataForIndicator(tmp, Constants.DefaultIndicatorName, criteria);
                                }
                                // indicator stays empty when there is no IStudy, so only a study
                                // whose ShortName contains "PIVOT LINES" sets the flag. The flag
                                // is never cleared here.
                                if (indicator.Contains("PIVOT LINES"))
                                {
                                    IsPivotStudyApplied = true;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.TT_ExceptionIt(GeneralEvents.Reference, this, string.Concat("CreateFrontGraphObject.204", ex.Message, ".", ex.StackTrace));
                    }
                }

                // Each price-relative entry adds its up and down commands to UpPR and DownPR. This
                // method never clears those lists, so they keep what earlier entries added.
                if (objGraphTemplate.arr_NewPR != null)
                {
                    enumeratorGraphObjects = objGraphTemplate.arr_NewPR.GetEnumerator();
                    while (enumeratorGraphObjects.MoveNext())
                    {
                        try
                        {
                            PriceRelativeObject prChart = (PriceRelativeObject)enumeratorGraphObjects.Current;
                            if (UpPR == null)
                            {
                                UpPR = new List<ClonedScripCMD>(prChart.upcmd);
                            }
                            else
                            {
                                UpPR.AddRange(prChart.upcmd);
                            }
                            if (DownPR == null)
                            {
                                DownPR = new List<ClonedScripCMD>(prChart.downcmd);
                            }
                            else
                            {
                                DownPR.AddRange(prChart.downcmd);
                            }
                            // The comparison colour, width, full flag and caption are overwritten
                            // by each entry in turn; the last entry's values remain when the loop
                            // ends.
                            ChartProperties.ComparisonColor = prChart.Color;
                            ChartProperties.ComparisonWidth = prChart.Width;
                            this.IsFullForComparision = Convert.ToBoolean(prChart.IsFull);
                            captionPR = prChart.Title;
                            // The shared moving average from CollectAll is set up with the entry's
                            // period as PAR1, its average type as PAR2, and close as PAR4. The
                            // comparison graph is then added with the accumulated command lists
                            // and the entry's visibility.
                            MovingAverage PRAverage = CollectAll.GetExactStudy(Constants.StudyType.MovingAverage) as MovingAverage;
                            PRAverage.Settings = GraphSetAllSettings.DefaultIndiSettings;
                            bool isPeriodSet = Variables.SetParameter(PRAverage.Constants, Variables.PAR1, Variables.ConvertTo(typeof(int), prChart.Period));
                            bool isAverageTypeSet = Variables.SetParameter(PRAverage.Constants, Variables.PAR2, Variables.ConvertTo(typeof(Constants.AverageType), GetAverageType(prChart.PRAverageType)));
                            bool isBasedOnSet = Variables.SetParameter(PRAverage.Constants, Variables.PAR4, Variables.ConvertTo(typeof(string), GraphConstants.AverageBasedOnClose));
                            AddComparisonGraph(ComparisonScrip.Exchange, ComparisonScrip.ScripCode, captionPR, PRAverage, UpPR, DownPR, ChartProperties.ComparisonColor, ChartProperties.ComparisonWidth, prChart.IsVisible);
                        }
                        catch (Exception ex)
                        {
                            // A failing price-relative entry is logged with its own tag, and the
                            // remaining entries are still added.
                            GeneralEvents.TT_ExceptionIt(GeneralEvents.Reference, this, string.Concat("CreateFrontGraphObject.298", ex.Message, ".", ex.StackTrace));
                        }

                    }
                }

                // Without the Analytical module, CompareChart entries are removed. Their pens were
                // already set further up; the removal affects only what later code reads from
                // arr_New.
                if (!UserInfo.DicModule.ContainsKey(Constants.eAccessModule.Analytical))
                {
                    IEnumerable<GraphObject> filterResult = objGraphTemplate.arr_New.Where(a => a.GraphSt_New == WinFormChartConstant.GraphType.CompareChart);
                    List<GraphObject> tempresult = filterResult.ToList();
                    GraphObject.DeleteResourceHandler(tempresult,
                            item =>
                            {
                                objGraphTemplate.arr_New.Remove(item);
                            });
                }
                // Without the ValuePricing module, PeriodSummary entries are removed in the same
                // way.
                if (!UserInfo.DicModule.ContainsKey(Constants.eAccessModule.ValuePricing))
                {
                    IEnumerable<GraphObject> filterResult = objGraphTemplate.arr_New.Where(a => a.GraphSt_New == WinFormChartConstant.GraphType.PeriodSummary);
                    List<GraphObject> tempresult = filterResult.ToList();
                    GraphObject.DeleteResourceHandler(tempresult,
                            item =>
                            {
                                objGraphTemplate.arr_New.Remove(item);
                            });
                }

                {
                    // Each designer, in order, takes changeInHeight from the first template entry
                    // with the same order. A designer with no matching entry keeps its earlier
                    // value.
                    IEnumerable<GraphDesigner> filterResult = graphInstContainer.Values.OrderBy(p => p.Order);
                    foreach (GraphDesigner pName in filterResult)
                    {
                        int goIndex = 0;
                        while (goIndex < objGraphTemplate.arr_New.Count)
                        {
                            if (pName.Order == objGraphTemplate.arr_New[goIndex].Order_New)
                            {
                                pName.changeInHeight = objGraphTemplate.arr_New[goIndex].ChangeInHeightParameter;
                                break;
                            }
                            goIndex++;
                        }
                    }

                    // TOC_TimeFrames takes iNTILE after any cap applied above.
                    TOC_TimeFrames = objGraphTemplate.iNTILE;
                    ToolbarSelectedChartType(objGraphTemplate.NetGraphSt);
                    CmbScaleToHandler(ScripInfo.Exchange);
                    // This is computed after the study designers were removed and the live-data
                    // calls above ran. It is true when any designer other than volume and the main
                    // chart is present at this point.
                    anyAreaAdjustment = graphInstContainer.Values.Any(z => z.Name != Constants.VolumeControl && z.Name != Constants.ChartControl);
                    drawingObjects();
                    RefreshDrawingToolbar();
                    ChartBaseData = GetChartBaseData();
                    // The scale factor set earlier is held only until here. It is reset to -1 just
                    // before ApplyChartScale applies the template's interval, after the layout has
                    // been refreshed.
                    this.ChartScaleFactor = -1f;
                    oToolHolder.SetContainer(this);
                    RefreshChartLayout();
                    ApplyChartScale(Convert.ToSingle(objGraphTemplate.InternalTemplateType), false, true);
                    // RemakeAreas runs after the scale is applied, and Gp_Depth is called only
                    // when the graph type is Candle.
                    RemakeAreas();
                    if (Gt_GraphType == WinFormChartConstant.ChartType.Candle)
                    {
                        Gp_Depth();
                    }
                    // Off the UI thread, RefreshGraphBaseContainer is run synchronously. On the UI
                    // thread, the symbols and header are refreshed directly on the
                    // GraphBaseContainer found three levels down, if there is one.
                    if (this.InvokeRequired)
                    {
                        this.Invoke(new MethodInvoker(RefreshGraphBaseContainer));
                    }
                    else
                    {
                        GraphBaseContainer graphBase = GetImmediateChild(GetImmediateChild(GetImmediateChild(this))) as GraphBaseContainer;
                        if (graphBase != null)
                        {
                            graphBase.ChangeSymbols();
                            graphBase.RefreshChartHeader();
                        }
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Unlike the other log calls in this method, this one passes null as the sender.
                GeneralEvents.TT_ExceptionIt(GeneralEvents.Reference, null, string.Concat("CreateFrontGraphObject.204", ex.Message, ".", ex.StackTrace));
            }
        }
        #endregion
    }
}
