/*
 * Removes a study or sub-graph from the chart container and then brings the other chart state into
 * line with the removal. That state includes the hide/unhide menus, the drawing tools, the
 * positions of the other graphs, the user-activity log and the redraw. All graphs live in
 * graphInstContainer, a dictionary of GraphDesigner entries keyed by name. RemoveSubGraph takes an
 * entry out of that dictionary before calling RemoveGraph, then shifts the positions of the
 * remaining graphs, disposes the removed instance and triggers the redraw chain. The file also
 * resets the graphData record window after an Ichimoku study is removed, and re-parameterises
 * compare charts. It sets up a price-relative graph through fields that ShowGraph reads later, and
 * has a helper that computes a price ratio from two data items.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Dynamic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Forms;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Ignite.Model;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Global.UserActivity;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl
    {
        #region HideUnHide Action Performance

        /// <summary>
        /// Every drop-down item whose Name matches StudyName, ignoring case, is marked with Tag 1,
        /// a light cyan background and the text "name caption". Cast&lt;ToolStripMenuItem&gt;
        /// throws if the drop-down holds any other item type; that exception is caught and logged,
        /// and no item is changed.
        /// </summary>
        public void ModifyHideUnHideMenuItems(string StudyName, string StudyCaption)
        {
            try
            {
                mnuGraph_HideUnHide.DropDownItems.Cast<ToolStripMenuItem>().Where(a => a.Name.Equals(StudyName, StringComparison.OrdinalIgnoreCase)).ToList().ForEach(
                    a =>
                    {
                        a.Tag = 1;
                        a.BackColor = System.Drawing.Color.LightCyan;
                        a.Text = StudyName + " " + StudyCaption;
                    });
            }
            catch (Exception ex)
            {
                GeneralEvents.Error(GeneralEvents.Reference,this, "Error in Hide UnHide Menu: " + ex);
            }
        }

        /// <summary>
        /// The Name comparison is exact and case-sensitive. Only the first match is removed, and
        /// the loop stops at once because RemoveAt shifts the later indices down. If no item
        /// matches, nothing happens.
        /// </summary>
        public void RemoveHideUnHideStudyMenuItem(string GraphName)
        {
            try
            {

                for (int i = 0; i < mnuGraph_HideUnHide.DropDownItems.Count; i++)
                {
                    if (mnuGraph_HideUnHide.DropDownItems[i].Name == GraphName)
                    {
                        mnuGraph_HideUnHide.DropDownItems.RemoveAt(i);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Error(GeneralEvents.Reference,null, "Error in removing Hide UnHide: ", "", ex);
            }
        }

        #endregion

        #region Remove Sub Graph
        /// <summary>
        /// Looks up the graph by dictionary key, or by Name if the key is absent. Removing a
        /// TrendingOI also removes the VWAP attached to it, while removing that VWAP on its own
        /// does nothing. The method then updates menus, tools and positions, logs the activity,
        /// disposes the instance and redraws. Any exception aborts the remaining steps and is
        /// logged, and isGraphRemoved is then not set.
        /// </summary>
        public void RemoveSubGraph(string graphName2Remove)
        {
            try
            {
                string stdyCaption;
                GraphDesigner graphInst = null;


                // Removing the OI graph stops its refresh timer, so no further ticks are processed
                // for a graph that is gone.
                if (graphName2Remove == Constants.OIData)
                {
                    OIDataTimer.Enabled = false;
                }
                if (graphName2Remove == Constants.Study_SRLevel)
                    sortedList.Clear();


                // For these names, a missing key ends the call here, before the fallback search by
                // Name below is tried.
                if (graphName2Remove == Constants.Volume || graphName2Remove == Constants.Study_DOM ||
                    graphName2Remove == Constants.VolumePlus || graphName2Remove == Constants.Study_OpenDrive
                    || graphName2Remove == Constants.Study_DAYN)
                {
                    if (!graphInstContainer.ContainsKey(graphName2Remove))
                        return;
                }

                if (graphInstContainer.ContainsKey(graphName2Remove))
                {
                    graphInst = graphInstContainer[graphName2Remove];
                }
                else
                {
                    // Fallback search: scans the values for a GraphDesigner whose Name equals the
                    // argument, for the case where the graph was stored under a different key.
                    foreach (KeyValuePair<string, GraphDesigner> x in graphInstContainer)
                    {
                        if (x.Value.Name == graphName2Remove)
                        {
                            graphName2Remove = x.Value.Name;
                            graphInst = graphInstContainer[graphName2Remove];
                        }
                    }
                }




                // We are finding the caption of TrendingOi to remove the VWAP and TrendingOi from reecord
                stdyCaption = "";
                // The dictionary key of the first VWAP found is kept; only that one entry is
                // removed, even if several VWAPs report AttachedToTrendingOI.
                if (graphInst.GraphType == WinFormChartConstant.GraphType.TrendingOI)
                {
                    foreach (KeyValuePair<string, GraphDesigner> x in graphInstContainer)
                    {
                        if (x.Value.GraphType == WinFormChartConstant.GraphType.VWAPTraditional)
                        {
                            VWAPTraditional vwap = x.Value.Graph as VWAPTraditional;
                            if (vwap != null && vwap.AttachedToTrendingOI())
                            {
                                stdyCaption = x.Key;
                                break;
                            }
                        }
                    }
                    if (!String.IsNullOrEmpty(stdyCaption))
                    {
                        if (graphInstContainer.ContainsKey(stdyCaption))
                        {
                            graphInstContainer.Remove(stdyCaption);
                        }
                    }
                    // Drops the TrendingOI data record, identified by this chart's exchange and
                    // scrip codes together with the study's instrument type and its underlying
                    // exchange and scrip.
                    var trendingOI = graphInst.Graph as TrendingOI;
                    DataUpdate.RemoveRecord(this, GraphKey.ExchangeCode, GraphKey.ScripCode,
                        trendingOI.InstrumentType,
                    trendingOI.UnderLyingExchange,
                    trendingOI.UnderLyingScrip);
                }

                // A VWAP bound to a TrendingOI cannot be removed on its own: the call returns
                // before anything else is touched. It is removed only through the TrendingOI
                // branch above.
                if (graphInst.GraphType == WinFormChartConstant.GraphType.VWAPTraditional)
                {
                    var vwapTemp = graphInst.Graph as VWAPTraditional;
                    if (vwapTemp != null && vwapTemp.AttachedToTrendingOI())
                    {
                        return;
                    }
                }

                // Removing "Candle" also drops the first graph flagged PeriodTypeFlag, keyed by
                // its Name. Any further flagged graphs stay in the dictionary.
                if (graphName2Remove == "Candle")
                {
                    List<GraphDesigner> graphInstContainerHistorical =
                        graphInstContainer.Values.Where(a => a.PeriodTypeFlag == true).ToList();

                    if (graphInstContainerHistorical.Count >= 1)
                    {
                        bool bRet1 = graphInstContainer.Remove(graphInstContainerHistorical[0].Name);
                    }
                }

                // Among graphs whose Caption equals the removed name, only the first is changed:
                // its Caption is cleared and ClipChart is set. For example, if three graphs carry
                // the caption "RSI", the first gets count 1 and is cleared, and the other two keep
                // their captions.
                int count = 0;

                foreach (KeyValuePair<string, GraphDesigner> x in graphInstContainer)
                {
                    if (x.Value.Caption == graphName2Remove)
                    {
                        count++;
                        if (count <= 1)
                        {
                            x.Value.Caption = null;
                            x.Value.ClipChart = true;
                        }
                    }
                }

                // The steps above already ran for a name that was not found. From here on,
                // everything needs a resolved instance.
                if (graphInst == null)
                    return;


                // For a compare chart, the axr delegate receives the study form's custom compare
                // parameter, but only when the form, the parameter and the delegate are all
                // non-null.
                if (graphInst.GraphType == WinFormChartConstant.GraphType.CompareChart)
                {
                    if (ofrmStudy != null)
                    {
                        if (ofrmStudy.customCompParemeter != null)
                        {
                            if (axr != null)
                            {
                                axr(ofrmStudy.customCompParemeter);
                            }
                        }
                    }
                }

                // The entry is removed by its Name before RemoveGraph runs. For the SR level, the
                // support/resistance cleanup happens in between.
                bool isGraphPresent = graphInstContainer.Remove(graphInst.Name);
                if (graphInst.Name == Constants.Study_SRLevel)
                    RemoveSuport_Resistence();

                RemoveGraph(graphInst.Name);

                // The first HighLowRange tool is dropped and the rectangle is re-anchored at two
                // thirds of the main graph's panel width. For example, a width of 900 gives 450 +
                // 150 = 600, so the rectangle is (600, 20, 350, 20). The main graph must still be
                // present under GraphKey.GraphIdentifier.
                if (graphInst.Name == Constants.Study_SRLevel)
                {
                    ITool tool = lstTools.FirstOrDefault(a => a.Region == RegionType.HighLowRange);
                    if (tool != null)
                    {
                        bool r = lstTools.Remove(tool);
                        letobj = null;

                        float wChart = graphInstContainer[GraphKey.GraphIdentifier].GraphPaintPanel.Width;
                        float pos = (wChart / 2) + (wChart / 6);
                        int x = (int)pos;
                        rcDatr = new Rectangle(x, 20, 350, 20);
                    }
                }

                if (graphName2Remove == Constants.Study_WIndoW)
                {
                    bdr.Visible = false;
                }

                // The Volume and VolumePlus menu entries are hidden and their text is reset to the
                // localised resource. The PCR branch has its own try, so a failure there is logged
                // and the removal still continues.
                if (graphName2Remove == Constants.Volume)
                {
                    mnuVolume.Visible = false;
                    mnuVolume.Text = LanguageSupport.languageCulture.GetResource("VOLUME");
                }
                else if (graphName2Remove == Constants.VolumePlus)
                {
                    mnuVolumePlus.Visible = false;
                    mnuVolumePlus.Text = LanguageSupport.languageCulture.GetResource("VOLUMEPLUS");
                }
                else if (graphName2Remove == Constants.Study_PCR)
                {
                    try
                    {
                        mnuGraph_OI.Visible = false;
                        awp.Clear();
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Error(GeneralEvents.Reference,null, "Error in removing pcr: ", "", ex);
                    }
                }
                string titleCaption = String.Empty;
                // For a graph drawn in its own area, this loop visits the visible graphs that
                // share its Position and Name. The first one has its caption cleared and ClipChart
                // set. If that graph is the main chart, its name becomes titleCaption, and any
                // later matches take that caption.
                if (graphInst.IsSelfGraph)
                {
                    foreach (GraphDesigner objGraphDesigner in graphInstContainer.Values)
                    {
                        if (graphInst.Position == objGraphDesigner.Position)
                        {
                            if (graphInst.Name == objGraphDesigner.Name)
                            {
                                if (objGraphDesigner.isVisible)
                                {
                                    if (titleCaption.Length == 0)
                                    {
                                        objGraphDesigner.Caption = String.Empty;
                                        objGraphDesigner.ClipChart = true;
                                        if (objGraphDesigner.Name == graphInstContainer[GraphKey.GraphIdentifier].Name)
                                        {
                                            titleCaption = objGraphDesigner.Name;
                                        }
                                    }
                                    else
                                    {
                                        objGraphDesigner.Caption = titleCaption;
                                    }
                                }
                            }
                        }
                    }

                    // When no title caption was set, graphs below the removed area move up by its
                    // AreaCount. For example, removing a graph at Position 2 with AreaCount 1
                    // moves a graph at 4 to 3 and leaves a graph at 1 unchanged. A PriceSlicer
                    // with a non-empty caption skips the shift entirely.
                    if (titleCaption.Length == 0)
                    {
                        foreach (GraphDesigner objGraphDesigner in graphInstContainer.Values)
                        {
                            if (graphInst.Name == Constants.Study_PriceSlicer && graphInst.Caption.Length > 0)
                            {
                                break;
                            }
                            if (objGraphDesigner.Position > graphInst.Position)
                            {
                                objGraphDesigner.Position = objGraphDesigner.Position - graphInst.AreaCount;
                            }
                        }
                    }
                }

                // Off the UI thread, this control's own hide/unhide menu is edited through
                // BeginInvoke. On the UI thread, the menu of the enclosing GraphBaseContainer is
                // edited instead, so the two branches change different menus.
                if (InvokeRequired)
                {
                    // The delegate runs after graphInst is set to null below, so it reads a copy.
                    GraphDesigner removedInst = graphInst;
                    BeginInvoke((MethodInvoker)delegate
                    {
                        if (removedInst != null)
                        {

                            if (mnuGraph_HideUnHide.DropDownItems.ContainsKey(removedInst.Name))
                            {
                                mnuGraph_HideUnHide.DropDownItems.RemoveByKey(removedInst.Name);
                            }
                        }
                    });
                }
                else
                {
                    // The container is looked up three Parent levels up. If that ancestor is
                    // another type, the cast yields null and no menu item is removed.
                    var graphObj = Parent.Parent.Parent as GraphBaseContainer;
                    if (graphInst != null && graphObj != null)
                    {
                        if (graphObj.tsHideUnHide.DropDownItems.ContainsKey(graphInst.Name))
                        {
                            graphObj.tsHideUnHide.DropDownItems.RemoveByKey(graphInst.Name);
                        }
                    }
                }
                // The activity record is written inside its own try, so a logging failure does not
                // stop the cleanup below. The parameters are taken only when the graph implements
                // IStudy; otherwise they stay null.
                try
                {
                    IStudy study = graphInst.Graph as IStudy;
                    Parameters prm = null;
                    if (graphInst.Graph != null)
                    {
                        if (study != null)
                            prm = study.Parameter;
                    }

                    UATStudyData objUATStudyData = PoolManager.GetModelForUserActivity<UATStudyData>(UATMessageTypeConstant.Study);
                    objUATStudyData.Exchange = GraphKey.ExchangeCode;
                    objUATStudyData.ScripName = GetScripName(GraphKey);
                    objUATStudyData.StudyType = graphName2Remove;
                    objUATStudyData.IsOwnScaling = graphInst.IsOwnScaling;
                    objUATStudyData.IsSelfGraph = graphInst.IsSelfGraph;
                    objUATStudyData.isVisible = graphInst.isVisible;
                    objUATStudyData.Parameter = prm;

                    Global.UserActivity.UserATTracer.WriteStudyData(objUATStudyData);
                }
                catch (Exception ex)
                {
                    GeneralEvents.Error(GeneralEvents.Reference,null, "Study Set Error: ", "GraphContainer:RemoveSubGraph()", ex);
                }

                // After Volume is removed, the indicator buttons get back their default icons and
                // localised texts, and Studies is re-enabled. The change is queued to the UI
                // thread through BeginInvoke.
                if (graphName2Remove == Constants.Volume)
                {
                    try
                    {
                        BeginInvoke((System.Windows.Forms.MethodInvoker)delegate
                        {
                            this.SetButtonIcon(btnBtnStudies, "Indicator", btnToolTip);
                            btnBtnStudies.Text = LanguageSupport.languageCulture.GetResource("BTNINDICATOR");

                            this.SetButtonIcon(btnIndicatorLabel, "Indicator", btnToolTip);
                            btnIndicatorLabel.Text = LanguageSupport.languageCulture.GetResource("INDICATOR");

                            btnStudies.Enabled = true;
                        });
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Error(GeneralEvents.Reference,null, "Error in GC RemoveSubGraph01: ", "", ex);
                    }
                }
                // Resetting Study
                ofrmStudy.ResetStudy();

                // The instance is disposed only after every menu, tool and log step has used it.
                // The redraw chain then runs: RedrawGraph only when anyAreaAdjustment is set, then
                // the plus chart, z-order, order combo, crosshair, price range and compare range.
                graphInst.SafeDispose();
                graphInst = null;

                if (anyAreaAdjustment) RedrawGraph();
                plusCal.DrawPlusChart(this);
                MainChartForm.ZOrderAndEventMapping(this, true);
                MainChartForm.UpdatecmbOrderScripName(this, GraphKey.ExchangeCode);
                ptvPLD();
                ChartCrossHairManager.HideCrossHair(this);

                PriceRangeManager.SetMinMaxGraphPriceRange(this);
                // This flag is set only when the whole path completes without an early return or
                // an exception.
                isGraphRemoved = true;
                ApplicationManager.OnCompareChartRangeChanged(this);
            }
            catch (Exception e)
            {
                GeneralEvents.Error(GeneralEvents.Reference,null, "Error in GC RemoveSubGraph: ", "", e);
            }
        }

        /// <summary>
        /// Moves the visible record window so that it ends at the last record of ChartBaseData.
        /// </summary>
        public void SetRecordIchimokuRemove()
        {
            try
            {
                int temp = 0;
                // When the window is inverted, its width is kept: with From 500, To 450 and Count
                // 400, temp is 50, To becomes 399 and From becomes 450. With empty data, To is -1
                // and From is forced to 0.
                if (graphData.RecordFrom > graphData.RecordTo)
                {
                    temp = graphData.RecordFrom - graphData.RecordTo;
                    graphData.RecordTo = ChartBaseData.Count - 1;
                    graphData.RecordFrom = graphData.RecordFrom - temp;
                    if (graphData.RecordTo < 0)
                        graphData.RecordFrom = 0;
                }
                else
                {
                    // Otherwise the window ends at the last record, and From moves back by 150
                    // only when it exceeds 160. So From 300 becomes 150, From 161 becomes 11, and
                    // From 160 becomes 0.
                    graphData.RecordTo = ChartBaseData.Count - 1;
                    if (graphData.RecordFrom > 160)
                        graphData.RecordFrom = graphData.RecordFrom - 150;
                    else
                        graphData.RecordFrom = 0;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Error(GeneralEvents.Reference, null, "Excpetion:", "SetRecordIchimokuRemove()", ex);
            }
        }

        #endregion

        #region CompareChart_OtherGraphQuery


        /// <summary>
        /// Recalculates each compare chart that plots against this chart's own scrip, so that it
        /// starts from the current last visible record. If a chart's symbol name is missing or
        /// empty, its scrip is refreshed first.
        /// </summary>
        public void ComPareChartStartRecord()
        {
            try
            {
                if (graphInstContainer.Values.Any(a => a.GraphType == WinFormChartConstant.GraphType.CompareChart))
                {
                    List<GraphDesigner> graphInstContainerListCompComp = graphInstContainer.Values.Where(a => a.GraphType == WinFormChartConstant.GraphType.CompareChart).ToList();
                    foreach (var x in graphInstContainerListCompComp)
                    {
                        var comp = x.Graph as IStudy;

                        if (comp != null)
                        {
                            // The scale is set to Percent here, so the Percent branch below is the
                            // one taken and ShowExChangeName is set to true.
                            WinFormChartConstant.ChartScale scale = WinFormChartConstant.ChartScale.Percent;
                            CompareChart companyCompare = comp as CompareChart;
                            if (companyCompare.GetSymbol() == null || companyCompare.GetSymbol().Name.Length == 0)
                            {
                                companyCompare.UpdateScrip();
                            }

                            if (companyCompare != null && companyCompare.IsSelf())
                            {
                                CompareChartParam param = new CompareChartParam();
                                // The scrip name is the exchange and scrip code joined with no
                                // separator; for example, "A" and "B" give "AB". CurrentRecord is
                                // taken from graphData.RecordTo.
                                param.ScripName = String.Concat(companyCompare.GetExchange(), companyCompare.GetScripCode());
                                param.CurrentRecord = graphData.RecordTo;

                                param.ScripDisplayName = GetScripDisplayName(companyCompare.GetExchange(), companyCompare.GetScripCode());

                                if (scale == WinFormChartConstant.ChartScale.Percent)
                                {
                                    param.ShowExChangeName = true;
                                }
                                else
                                {
                                    param.ShowExChangeName = false;
                                }

                                bool x4 = companyCompare.SetParameter(param);
                                companyCompare.RunCalculation();
                                MainChartForm.ZOrderAndEventMapping(this, true);
                            }

                        }
                    }

                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Error(GeneralEvents.Reference, this, "Error In ComparechartRecord:", ex);
            }
        }
        #endregion

        /// <summary>
        /// Stores the caption, the pens, the parameter object and the position in fields that
        /// ShowGraph reads later, so they must be assigned before it runs. It then rebuilds
        /// GraphKey as a DEFAULT "Price" key and refreshes the left-holder buffer. The graph is
        /// shown only if the buffer update succeeds.
        /// </summary>
        public void PriceRelativeChart(string exchange, string scripCode, string Caption, object param, Pen UpClr,
         Pen DwnClr, string ScripInput, string ComparativeInput, int Position)
        {
            awb = param;
            captionPR = Caption;
            UpPR = UpClr;
            DownPR = DwnClr;

            SetPriceRelative(ScripInput);
            SetComparativeRelative(ComparativeInput);
            awe = Position;


            try
            {
                // The first-time buffer update runs only when the current buffer already belongs
                // to the requested scrip code.
                if (ChartBuffer != null)
                {
                    if (ChartBuffer.ScripCode == scripCode)
                    {

                        UpdateChartBufferOnTick.UpdateChartBufferForFirstTime(this.GraphKey.GraphDataType, this, ChartBuffer);
                    }
                }
                Pelralix.TradeTiger.Global.GraphKey graphKey = new Pelralix.TradeTiger.Global.GraphKey();
                graphKey.ExchangeCode = exchange;
                graphKey.ScripCode = scripCode;
                graphKey.GraphDataType = GraphDataType.DEFAULT;
                graphKey.Description = "Price";
                GraphKey = graphKey;
                // The left holder is cleared and then registered under ChartBuffer's string form.
                // ChartBuffer must be non-null from here on; otherwise the exception is logged and
                // no graph is shown.
                DataBuffer.ClearHoldingContainerCollection(WinFormChartConstant.Holder.LEFTHOLDER);
                ChartBuffer chartBuffer = null;
                DataBuffer.AddToHoldingContainerCollection(WinFormChartConstant.Holder.LEFTHOLDER, ChartBuffer.ToString(), chartBuffer);
                chartBuffer = UpdateChartBufferOnTick.UpdateChartBuffer(GraphDataType.DEFAULT, this, ChartBuffer);
                chartBuffer = UpdateChartBufferOnTick.UpdateChartBuffer(GraphDataType.DEFAULT, this, ChartBuffer);
                // Only a buffer marked IsSucessful is registered in the left holder, and only then
                // is the PR graph mapped.
                if (chartBuffer.IsSucessful)
                {
                    DataBuffer.AddToHoldingContainerCollection(WinFormChartConstant.Holder.LEFTHOLDER, ChartBuffer.ToString(), chartBuffer);
                    ShowGraph(captionPR, awb);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Error(GeneralEvents.Reference, this, "Error in Price relative " + ex);
            }

        }

        /// <summary>
        /// Schedules a plus-chart redraw, then maps a price-relative graph. It uses caption a,
        /// parameter e, the stored up and down pens and the stored position awe.
        /// </summary>
        private void ShowGraph(string a, object e)
        {
            try
            {
                PlusCalculationCheck(null);
                GraphRunner.MapGraph(this, WinFormChartConstant.GraphType.PR, string.Empty, true, a,
                    UpPR, DownPR, true, e, awe);

            }
            catch (Exception ex)
            {
                GeneralEvents.Error(GeneralEvents.Reference, this, "Error in Price Relative" + ex);
            }
        }

        /// <summary>
        /// Returns the chosen price field of prData divided by the chosen field of compData. Both
        /// fields are selected through the current graph and compare settings. For example, with
        /// Close selected on both sides, closes of 110 and 100 give 1.1.
        /// </summary>
        static float GetPrice(GraphDataItem prData, GraphDataItem compData)
        {
            float returnPrice;
            try
            {
                string selectedClose = Calculations.GetGraphClose();
                // Any unrecognised value, in either the outer or the inner setting, falls back to
                // the ratio of the two weighted average prices.
                switch (selectedClose)
                {
                    case Constants.Close:
                        switch (Calculations.GetCompareClose())
                        {
                            case Constants.Close:
                                // This is float division, so a zero denominator yields Infinity or
                                // NaN rather than an exception. The catch returns 0 only for
                                // exceptions that are actually thrown, such as a null data item.
                                returnPrice = prData.Close / compData.Close;
                                break;
                            case Constants.LastTradedPrice:
                                returnPrice = prData.Close / compData.LTP;
                                break;
                            case Constants.MidPrice:
                                returnPrice = prData.Close / compData.MidPrice;
                                break;
                            case Constants.WeightedAvgPrice:
                                returnPrice = prData.Close / compData.WAP;
                                break;
                            default:
                                returnPrice = prData.WAP / compData.WAP;
                                break;
                        }
                        break;
                    case Constants.LastTradedPrice:
                        switch (Calculations.GetCompareClose())
                        {
                            case Constants.Close:
                                returnPrice = prData.LTP / compData.Close;
                                break;
                            case Constants.LastTradedPrice:
                                returnPrice = prData.LTP / compData.LTP;
                                break;
                            case Constants.MidPrice:
                                returnPrice = prData.LTP / compData.MidPrice;
                                break;
                            case Constants.WeightedAvgPrice:
                                returnPrice = prData.LTP / compData.WAP;
                                break;
                            default:
                                returnPrice = prData.WAP / compData.WAP;
                                break;
                        }
                        break;
                    case Constants.MidPrice:
                        switch (Calculations.GetCompareClose())
                        {
                            case Constants.Close:
                                returnPrice = prData.MidPrice / compData.Close;
                                break;
                            case Constants.LastTradedPrice:
                                returnPrice = prData.MidPrice / compData.LTP;
                                break;
                            case Constants.MidPrice:
                                returnPrice = prData.MidPrice / compData.MidPrice;
                                break;
                            case Constants.WeightedAvgPrice:
                                returnPrice = prData.MidPrice / compData.WAP;
                                break;
                            default:
                                returnPrice = prData.WAP / compData.WAP;
                                break;
                        }
                        break;
                    case Constants.WeightedAvgPrice:
                        switch (Calculations.GetCompareClose())
                        {
                            case Constants.Close:
                                returnPrice = prData.WAP / compData.Close;
                                break;
                            case Constants.LastTradedPrice:
                                returnPrice = prData.WAP / compData.LTP;
                                break;
                            case Constants.MidPrice:
                                returnPrice = prData.WAP / compData.MidPrice;
                                break;
                            case Constants.WeightedAvgPrice:
                                returnPrice = prData.WAP / compData.WAP;
                                break;
                            default:
                                returnPrice = prData.WAP / compData.WAP;
                                break;
                        }
                        break;
                    default:
                        returnPrice = prData.WAP / compData.WAP;
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Error(GeneralEvents.Reference, null, "Excpetion:", "GetPrice()", ex);
                return 0;
            }
            return returnPrice;
        }

        /// <summary>
        /// Hands DrawPlusChart to BackWorker.Run and returns. The handlers catch only exceptions
        /// raised while the work is being scheduled, and all three log the same way.
        /// </summary>
        private void PlusCalculationCheck(IStudy study = null, bool forceCalculation = false)
        {
            try
            {
                BackWorker.Run((data) =>
                {
                    plusCal.DrawPlusChart(this);
                });

            }
            catch (NullReferenceException e)
            {
                GeneralEvents.Error(GeneralEvents.Reference, this, "Exception in PlusCalculationCheck()" + e);
            }
            catch (InvalidOperationException e)
            {
                GeneralEvents.Error(GeneralEvents.Reference, this, "Exception in PlusCalculationCheck()" + e);
            }
            catch (Exception e)
            {
                GeneralEvents.Error(GeneralEvents.Reference, this, "Exception in PlusCalculationCheck()" + e);
            }
        }
    }
}
