/*
 * Adds studies to the chart's panes, recomputes them and keeps their captions current. CheckAccess
 * limits the two index PE graph types to users who hold certain access modules. AddDATR builds a
 * text label from a last traded price and two percentage offsets, creating one LetterNew tool and
 * then only updating it. InsertPRGraphAt reuses the "IntraDayPrice" designer or registers a new
 * one, numbers its pane, then reloads and repaints the chart. ModifyStudies picks a study's input
 * source (Heikin Ashi bars, pivot data, Renko bricks or the plot area's data), recomputes it, sets
 * the pane caption, and on any exception logs it and returns null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using System.Linq;
using System.Text;
using System.Drawing.Drawing2D;
using DevExpress.Xpf.Core;
using System.Reflection;
using System.Windows;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Returns false only for IndexPe and IndexPeRelative when the user holds none of the four
        /// listed modules in UserInfo.DicModule; every other graph type returns true.
        /// </summary>
        private static bool CheckAccess(GraphObject curObject)
        {
            switch (curObject.GraphType)
            {
                case WinFormChartConstant.GraphType.IndexPe:
                case WinFormChartConstant.GraphType.IndexPeRelative:
                    if (UserInfo.DicModule.Contains(Constants.eAccessModule.IndividualCalls)
                        || UserInfo.DicModule.Contains(Constants.eAccessModule.EQOption)
                    || UserInfo.DicModule.Contains(Constants.eAccessModule.Futures)
                    || UserInfo.DicModule.Contains(Constants.eAccessModule.StrategistUser))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                default:
                    return true;
            }
        }

        /// <summary>
        /// The price comes from PivotLevels keyed by StockName + ExchangeIdentifier. If there is no
        /// entry and a saved chart is being loaded, the study's own input close is used and rcDatr
        /// is positioned from that item. Otherwise the price stays 0.
        /// </summary>
        public void AddDATR(Color Color, DATR study)
        {
            try
            {
                if (study == null)
                {
                    GeneralEvents.Reference("Adding DATR0 failed: null study object", this, LogFileType.ChartError);
                    return;
                }
                PivotData CurObjPivot = null;
                float LastTradedPrice = 0;
                if (PivotLevels.DicPivotValues.ContainsKey(StockName + ExchangeIdentifier))
                {
                    CurObjPivot = PivotLevels.DicPivotValues[StockName + ExchangeIdentifier];
                    // A key that exists but holds null aborts the method; a missing key falls
                    // through to the other branches.
                    if (CurObjPivot == null)
                    {
                        GeneralEvents.Reference("Adding DATR- failed CurObjPivot == null", this, LogFileType.ChartError);
                        return;
                    }
                    LastTradedPrice = CurObjPivot.Close;
                }
                else if (IsLoadChartContainer == true)
                {
                    LastTradedPrice = study.InputDataItem1.Close;
                    rcDatr.Initialize(study.InputDataItem1);
                }
                else
                {
                    // Execution continues after this log, so the label is still built with a price
                    // of 0 and zero offsets.
                    GeneralEvents.Reference("Pivot value does not found", this, LogFileType.ChartError);
                }

                // The amounts are the price times each percentage over 100. For example, price 200
                // with Perc1 1.5 and Perc2 3 gives "...,200, +1.5%,3, +3%,6".
                string datrValStr = study.ShortTimeStamp + "," + LastTradedPrice + ", +" + study.Perc1 + "%," +
                                     LastTradedPrice * (study.Perc1 / 100f) + ", +" + study.Perc2 + "%," + LastTradedPrice * (study.Perc2 / 100f);
                // Only one DATR label exists at a time. The LetterNew tool created for DATR is
                // reused and only its text and color are updated.
                LetterNew itoolobj = (LetterNew)lstTools.FirstOrDefault(x => x is LetterNew && ReferenceEquals(x, letobj));
                // The search is by reference to the letobj field, so if that tool was removed from
                // lstTools a new one is created and letobj is replaced.
                if (itoolobj == null)
                {
                    // The tool is placed at rcDatr's rectangle, with a text size of 12 converted
                    // to pixels using the vertical DPI.
                    letobj = new LetterNew("DATR", 0, "Letter", null, true, "DATR", ChartDrawingHierarchy.Last(), true, DateTime.Now, datrValStr,
                        rcDatr.ToRectangleF(), 0, 12.ToPixelsFromDPI(DPI.Y), Color, "", "");
                    lstTools.Add(letobj);
                }
                else
                {
                    itoolobj.Text = datrValStr;
                    itoolobj.TextForeColor = Color;
                }
            }
            catch(Exception ex)
            {
                // Failures are logged only, and the caller gets no indication.
                GeneralEvents.Reference(ex, this);
            }
        }

        /// <summary>
        /// When an "IntraDayPrice" designer already exists it is reused as is, so GraphStudyType,
        /// colours and scaling flags are not applied to it. Otherwise a new designer is keyed by
        /// GraphStudyType's name and inserted at the end. A second call with the same type makes
        /// Dictionary.Add throw, and that is only logged.
        /// </summary>
        public void InsertPRGraphAt(WinFormChartConstant.GraphType GraphStudyType, string InsertAtGraphName, bool isSelfGraph, string GCaption, Pen UpColor, Pen DownColor, bool isOwnScalling, object param, int PositionPR)
        {
            try
            {
                StringBuilder InstanceName = new StringBuilder().Append(GraphStudyType.ToString());
                int tempInsertAt = graphInstContainer.Count;
                int curCount = 1;
                bool isExistingInstance = false;
                GraphDesigner CurrGraph = null;
                if (graphInstContainer.ContainsKey("IntraDayPrice"))
                {
                    CurrGraph = graphInstContainer["IntraDayPrice"];
                    isExistingInstance = true;
                }
                else
                {
                    CurrGraph = new GraphDesigner(this, isSelfGraph, isOwnScalling, GraphStudyType, InstanceName.ToString(), graphData, tempInsertAt, curCount, isSelfGraph ? string.Empty : InsertAtGraphName, GCaption, param, UpColor, DownColor, true); //this is to add one more pane to the UI
                    graphInstContainer.Add(InstanceName.ToString(), CurrGraph); //this Dictionary holds the InstanceKey vs GraphDesigner
                }
                if (!isExistingInstance)
                {
                    // The pane number is the count of non-self-scaling designers, including the
                    // new one if it is non-self-scaling, plus one, minus one for each independent
                    // "VolumeTotal". For example, three such designers and one independent
                    // VolumeTotal give 3 + 1 - 1 = 3.
                    CurrGraph.GraphNumber = graphInstContainer.Values.Where(x => x.IsSelfScaling == false).ToList().Count + 1;
                    foreach (GraphDesigner gd in graphInstContainer.Values)
                    {
                        if (gd.Name.Equals("VolumeTotal"))
                        {
                            if (!gd.IsDependsOnOtherGraph)
                            {
                                CurrGraph.GraphNumber--;
                            }
                        }
                    }
                }
                // A positive PositionPR overrides the computed number, and this also applies to a
                // reused designer.
                if (PositionPR > 0)
                    CurrGraph.GraphNumber = PositionPR;
                CurrGraph.Caption = GCaption;     //base graphname 
                CurrGraph.MetaGraphCaption = GCaption;      //metagraphname           
                // The data source must be set before the graphs are reloaded and repainted.
                // UpdateChartPanel is queued with BeginInvoke, so it runs after the current UI
                // message has been handled.
                this.SetDataSource();
                bool status = LoadAllGraphs(false);
                LoadGraph();
                Repaint();
                Refresh();
                BeginInvoke(new MethodInvoker(UpdateChartPanel));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference("Error while Adding ", this, LogFileType.ChartError, ex.Message + Environment.NewLine + ex.StackTrace);
            }

        }
        /// <summary>
        /// PR studies are only registered again with SetStudy(st, false) and given captionPR.
        /// ParabolicSar and VWAPTraditional only get a caption and a full reload. All other types
        /// are recomputed from a chosen input source. In every non-PR branch a null study is
        /// returned unchanged with no work done.
        /// </summary>
        public IStudy ModifyStudies(IStudy obj, GraphDesigner gr)
        {
            IStudy ret;
            try
            {
                if (gr.GraphStudyType == WinFormChartConstant.GraphType.PR)
                {
                    IStudy st = obj;
                    SetStudy(st, false);
                    gr.Caption = captionPR;
                    ret = st;
                }
                else if (gr.GraphStudyType == WinFormChartConstant.GraphType.ParabolicSar)
                {
                    var cur = obj;
                    if (cur != null)
                        gr.Caption = cur.ShortTimeStamp;
                    LoadAllGraphs(false);
                    ret = cur;
                }
                else if (gr.GraphStudyType == WinFormChartConstant.GraphType.VWAPTraditional)
                {
                    var cur = obj;
                    if (cur != null)
                        gr.Caption = cur.ShortTimeStamp;
                    LoadAllGraphs(false);
                    ret = cur;
                }
                else
                {
                    IStudy curIndicatorObj = obj;
                    if (curIndicatorObj != null)
                    {
                        gr.Caption = curIndicatorObj.ShortTimeStamp;
                        // Both replacements work on gr.Name and not on the current caption, so
                        // when a name holds both markers the VALUE1 result overwrites the
                        // INSTRUMENT one.
                        if (gr.Name.Contains("INSTRUMENT"))
                        {
                            gr.Caption = gr.Name.Replace("INSTRUMENT", "Instrument");
                        }
                        if (gr.Name.Contains("VALUE1"))
                        {
                            gr.Caption = gr.Name.Replace("VALUE1", "Value");
                        }

                        #region DependencyOnOtherGraphObject
                        // A non-Heikin-Ashi study on a Heikin Ashi chart reads the Heikin Ashi
                        // bars held by the price designer's Param. If "IntraDayPrice" is missing,
                        // the indexer throws and the method returns null. If Param is not
                        // HeikinAshi or has no bars, the study is not recomputed but still gets
                        // its caption and SetStudy.
                        if (gr.GraphStudyType != WinFormChartConstant.GraphType.HeikinAshi
                            && ChartType == WinFormChartConstant.ChartType.HeikinAshi)
                        {
                            HeikinAshi heikinAshi = graphInstContainer["IntraDayPrice"].Param as HeikinAshi;
                            if (heikinAshi != null)
                            {
                                List<GraphDataItem> lstHeiknGDI = heikinAshi.lstHeiknGDI;
                                if (lstHeiknGDI.Count > 0)
                                {
                                    curIndicatorObj.InputsDataHolder1 = lstHeiknGDI;
                                    bool readState = curIndicatorObj.ReadInputs();
                                    if (gr.GraphStudyType == WinFormChartConstant.GraphType.Ichimoku)
                                    {
                                        Ichimoku curObjIchimoku = curIndicatorObj as Ichimoku;
                                        if (curObjIchimoku != null)
                                        {
                                            // Ichimoku must receive the chart's graph key before
                                            // HouseKeepingWork computes it, and CountryFlag runs
                                            // only after the computation.
                                            curObjIchimoku.graphType = _graphKey;
                                        }
                                        curIndicatorObj.HouseKeepingWork();
                                        CountryFlag();
                                    }
                                    else
                                    {
                                        curIndicatorObj.HouseKeepingWork();
                                    }
                                }
                            }
                        }
                        else if (gr.GraphStudyType == WinFormChartConstant.GraphType.PivotStudy
                            && gr.IsDependsOnOtherGraph)
                        {
                            // The cast on the next lines throws if the study is not a PivotStudy,
                            // which ends in the catch and a null return.
                            PivotStudy curObj = new PivotStudy();
                            if (curIndicatorObj != null)
                            {
                                curObj = (PivotStudy)curIndicatorObj;
                            }

                            GraphDataItem CurDependentGDI = new GraphDataItem();
                            // Any Pivot value not listed below keeps this default prefix. The
                            // chosen text selects the first key in dicChartPivotData whose
                            // Contains matches it.
                            string PivotKey = "PivotPoint:";
                            if (curObj.Pivot.Equals("CPR"))
                            {
                                PivotKey = "CPR1456450085";
                            }
                            else if (curObj.Pivot.Equals("FIB"))
                            {
                                PivotKey = "FibonacciPivotPoint1456449706";
                            }
                            else if (curObj.Pivot.Equals("STATIC"))
                            {
                                PivotKey = "StaticPoint1456449654";
                            }
                            else if (curObj.Pivot.Equals("SNR"))
                            {
                                PivotKey = "SubResistance1456449758";
                            }
                            else if (curObj.Pivot.Equals("COMPRESSIONLEVEL"))
                            {
                                PivotKey = "CompressionLevels1456449854";
                            }
                            GraphKey pivotGraphKey = Constants.dicChartPivotData.Keys.FirstOrDefault(s => s.Contains(PivotKey));
                            if (pivotGraphKey != null)
                            {
                                CurDependentGDI = Constants.dicChartPivotData[pivotGraphKey];
                            }
                            else return curIndicatorObj;
                            curIndicatorObj.InputDataItem1 = CurDependentGDI;
                            bool readState = curIndicatorObj.ReadInputs();
                            curIndicatorObj.HouseKeepingWork();
                        }
                        else if (gr.GraphStudyType != WinFormChartConstant.GraphType.RenkoChart
                            && ChartType == WinFormChartConstant.ChartType.RenkoChart)
                        {
                            // Same pattern as the Heikin Ashi branch, but the inputs are the Renko
                            // bricks from the price designer's Param.
                            RenkoChart renkoChart = graphInstContainer["IntraDayPrice"].Param as RenkoChart;
                            if (renkoChart != null)
                            {
                                List<GraphDataItem> lstRenkoGDI = renkoChart.lstRenkoGDI;
                                if (lstRenkoGDI.Count > 0)
                                {
                                    curIndicatorObj.InputsDataHolder1 = lstRenkoGDI;
                                    bool readState = curIndicatorObj.ReadInputs();
                                    curIndicatorObj.HouseKeepingWork();    //Avoid duplication handling
                                }
                            }
                        }
                        #endregion
                        else
                        {
                            // User studies keep whatever inputs they already hold, and every other
                            // study receives GetClonedGDHold of the plot area's holder.
                            if (curIndicatorObj.Study != Constants.StudyType.UserStudy)
                            {
                                curIndicatorObj.InputsDataHolder1 = GraphDataHolder.GetClonedGDHold(plotArea.graphDataHolder);
                            }
                            if (gr.GraphStudyType == WinFormChartConstant.GraphType.Ichimoku)
                            {
                                Ichimoku curObjIchimoku = curIndicatorObj as Ichimoku;
                                if (curObjIchimoku != null)
                                {
                                    curObjIchimoku.graphType = _graphKey;
                                }
                                curIndicatorObj.HouseKeepingWork();
                                this.CountryFlag();
                            }
                            else if (curIndicatorObj.Study == Constants.StudyType.UserStudy)
                            {
                                // A user study is recomputed only when the instrument's analytics
                                // name has an entry in dicDFTPEBands; otherwise it is left as is.
                                string instName = this.StockCode.GetAnalyticsName();
                                if (Constants.dicDFTPEBands.ContainsKey(instName))
                                {
                                    curIndicatorObj.HouseKeepingWork();
                                }
                            }
                            else
                            {
                                curIndicatorObj.HouseKeepingWork();      //Repaint all
                            }
                            if (gr.GraphStudyType == WinFormChartConstant.GraphType.RenkoChart)    //spe case
                            {
                                // The visible row span is kept while the row count moves to the
                                // last RENKO1 index. For example, with RowsReceived 500 and
                                // FirstRow 400 the span is 100. If RENKO1 has 251 points this
                                // gives 250 and 150. With 51 points FirstRow would be -50 and is
                                // clamped to 0.
                                var currentRows = graphData.RowsReceived - graphData.FirstRow;
                                graphData.RowsReceived = curIndicatorObj.CurveHolder["RENKO1"].Count - 1;
                                graphData.FirstRow = graphData.RowsReceived - currentRows;
                                if (graphData.FirstRow < 0)
                                    graphData.FirstRow = 0;
                            }
                        }

                        #region Finalize the Graph Caption

                        // Self-scaling panes have any restricted range cleared, so their scale
                        // comes from the recomputed values.
                        if (gr.IsSelfScaling)
                        {
                            if (!(string.IsNullOrEmpty(gr.rangeRestricted)))
                            {
                                gr.rangeRestricted = string.Empty;
                            }
                        }
                        #endregion
                        // Registration happens only after recomputation, using SetStudy's default
                        // second argument, while the PR branch passes false explicitly.
                        SetStudy(curIndicatorObj);
                    }
                    ret = curIndicatorObj;
                }
            }
            catch (Exception ex)
            {
                // The exception is logged without a control reference, and null tells the caller
                // that the modification failed.
                GeneralEvents.Reference("Error while modifying studies ", null, LogFileType.ChartError, ex.Message + Environment.NewLine + ex.StackTrace);
                ret = null;
            }
            return ret;
        }
    }
}
