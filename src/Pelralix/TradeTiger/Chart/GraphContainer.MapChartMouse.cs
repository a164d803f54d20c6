/*
 * Handles dragging the divider between two stacked chart panes, recomputes pane heights from their
 * ratios and stored percentage changes, tests whether a mouse Y lies on a pane's top edge,
 * rebuilds pitchfork level lines, and checks whether a mapped alert has triggered. Panes live in
 * graphInstContainer keyed by name, and graphcon_dicReferenceGraph maps each pane's UniqueKey to
 * the name of the pane it follows. A drag updates htGraph, yTopLeft, changeInHeight and
 * changeInTop for the pair named by aboveGraphName and belowGraphName and for their dependents.
 * AreaAdjustment later rebuilds heights from IndicatorRatio plus changeInHeight. Errors are
 * reported through GeneralEvents.RaiseError rather than rethrown.
 */
#region Pelralix.Files.Namespaces
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Data;
using OM = Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Tools;

#endregion //Pelralix.Files.Namespaces

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl,IDisposable
    {
        /// <summary>
        /// Runs on each mouse move. Only acts when bef is true, using mouseclick and the above and
        /// below pane names set before the drag. DiffY is the upward movement since the previous
        /// event, and it is clamped so neither pane drops below 5% of the control height. The above
        /// pane shrinks by DiffY and the below pane grows and moves up by DiffY. Dependent panes
        /// follow, and the rectangles of adjusted panes are rebuilt. Example: mouseclick.Y 300 and
        /// e.Y 290 give DiffY 10, so the above pane loses 10 pixels and the below pane gains 10.
        /// </summary>
        private void MouseMoveMapChart(MouseEventArgs e)
        {
            try
            {
                // This is set on every call, including calls that return early or where bef is
                // false.
                anyAreaAdjustment = true;
                float oldY = this.mouseclick.Y;
                float currentY = e.Y;
                // The global flag is one-shot: it is cleared here and this move is otherwise
                // ignored.
                if (Pelralix.TradeTiger.Global.Constants.isExitGraph)
                {
                    Pelralix.TradeTiger.Global.Constants.isExitGraph = false;
                    return;
                }
                if (bef == true)
                {
                    // mouseclick.Y is moved to the current Y so the next event measures only its
                    // own step, not the total distance since the press.
                    this.DiffY = oldY - currentY;
                    this.mouseclick.Y = (int)currentY;
                    // tot sums the ratios of visible, non-blank panes and is the denominator for
                    // the base heights below. If tot is zero, the integer division there throws,
                    // and the error goes to the handler at the end.
                    int tot = 0;
                    foreach (GraphDesigner gd in graphInstContainer.Values)
                    {
                        tot += (gd.IsVisible == true && gd.IsBlankGraph == false) ? gd.IndicatorRatio : 0;
                    }
                    float ysizeabove = graphInstContainer[this.aboveGraphName].htGraph;
                    float ysizebelow = graphInstContainer[this.belowGraphName].htGraph;
                    // Both branches apply the same arithmetic: whatever the sign of DiffY, the
                    // above pane's tentative height drops by DiffY and the below pane's rises by
                    // DiffY.
                    if (DiffY > 0)
                    {
                        ysizeabove = ysizeabove - DiffY;
                        ysizebelow = ysizebelow + DiffY;
                    }
                    else
                    {
                        ysizeabove = ysizeabove - DiffY;
                        ysizebelow = ysizebelow + DiffY;
                    }
                    // The limit is 5% of the control height. If both tentative heights are short,
                    // only the below pane is corrected, because of the else-if.
                    if (ysizeabove < (this.Height * 0.05) || ysizebelow < (this.Height * 0.05))
                    {
                        if (ysizebelow < (this.Height * 0.05))
                        {
                            // The shortfall is removed from DiffY's magnitude. Example with Height
                            // 600 (limit 30): below is 35 and DiffY is -15, giving 20. The
                            // shortfall is 10, so DiffY becomes -5 and the below pane ends at
                            // exactly 30.
                            if (DiffY < 0)
                            {
                                this.DiffY = this.DiffY + (float)((this.Height * 0.05) - ysizebelow);
                            }
                            else
                            {
                                this.DiffY = this.DiffY - (float)((this.Height * 0.05) - ysizebelow);
                            }
                        }
                        else if (ysizeabove < (this.Height * 0.05))
                        {
                            if (DiffY < 0)
                            {
                                this.DiffY = this.DiffY + (float)((this.Height * 0.05) - ysizeabove);
                            }
                            else
                            {
                                this.DiffY = this.DiffY - (float)((this.Height * 0.05) - ysizeabove);
                            }
                        }
                    }
                    // These base heights come from ratios with integer division and ignore current
                    // drag changes. Example: Height 600, ratio 3 and tot 4 give 450.
                    float ysizet = (this.Height * graphInstContainer[this.aboveGraphName].IndicatorRatio) / tot;
                    float ysizeb = (this.Height * graphInstContainer[this.belowGraphName].IndicatorRatio) / tot;
                    // The percentage is DiffY relative to the base height. Example: DiffY 9 on a
                    // base of 450 gives 2%. The sign follows DiffY.
                    YChangePercInAboveGr = this.DiffY / ysizet * 100;
                    YChangePercInBelowGr = this.DiffY / ysizeb * 100;
                    // isBelowGr marks which pane of the pair lies lower.
                    graphInstContainer[this.aboveGraphName].isBelowGr = false;
                    graphInstContainer[this.belowGraphName].isBelowGr = true;
                    // With no net movement, nothing is marked or propagated, although rectangles
                    // of panes flagged by earlier moves are still rebuilt below.
                    if (this.DiffY != 0)
                    {
                        graphInstContainer[this.aboveGraphName].isAreaAdjusted = true;
                        graphInstContainer[this.belowGraphName].isAreaAdjusted = true;
                        foreach (GraphDesigner gd in graphInstContainer.Values)
                        {
                            // NAme is the pane this entry follows. A null or empty NAme skips the
                            // entry.
                            string NAme = graphcon_dicReferenceGraph[gd.UniqueKey];

                            if (NAme != null && NAme.Length > 0)
                            {
                                if (NAme == this.aboveGraphName)
                                {
                                    // Only dependents whose ratio equals that of the pane they
                                    // follow are moved. The Math.Abs branches give the same signed
                                    // result as the pair update below: height minus DiffY, and
                                    // changeInHeight minus the percentage.
                                    if (gd.IndicatorRatio == graphInstContainer[NAme].IndicatorRatio)
                                    {
                                        gd.isAreaAdjusted = true;
                                        if (DiffY > 0)
                                        {
                                            gd.htGraph = gd.htGraph - DiffY;
                                            gd.changeInHeight = gd.changeInHeight - Math.Abs(YChangePercInAboveGr);
                                        }
                                        else
                                        {
                                            gd.htGraph = gd.htGraph + Math.Abs(DiffY);
                                            gd.changeInHeight = gd.changeInHeight + Math.Abs(YChangePercInAboveGr);
                                        }
                                    }
                                }

                                // Dependents of the below pane also shift their top by DiffY and
                                // adjust changeInTop, mirroring the below pane itself.
                                if (NAme == this.belowGraphName)
                                {
                                    if (gd.IndicatorRatio == graphInstContainer[NAme].IndicatorRatio)
                                    {
                                        gd.isAreaAdjusted = true;
                                        gd.isBelowGr = true;
                                        if (DiffY > 0)
                                        {
                                            gd.htGraph = gd.htGraph + DiffY;
                                            gd.changeInHeight = gd.changeInHeight + Math.Abs(YChangePercInBelowGr);
                                            gd.yTopLeft = gd.yTopLeft - DiffY;
                                            gd.changeInTop = gd.changeInTop - Math.Abs(YChangePercInBelowGr);
                                        }
                                        else
                                        {
                                            gd.htGraph = gd.htGraph - Math.Abs(DiffY);
                                            gd.changeInHeight = gd.changeInHeight - Math.Abs(YChangePercInBelowGr);
                                            gd.yTopLeft = gd.yTopLeft + Math.Abs(DiffY);
                                            gd.changeInTop = gd.changeInTop + Math.Abs(YChangePercInBelowGr);
                                        }
                                    }
                                }
                                // For a dependent named Volume, the CandleChart entry with the
                                // same ratio copies its height and changeInHeight. When the
                                // followed pane is the one selected in cmbGraph and the BidAsk
                                // module or panel is on, the candle height also includes
                                // BidPanelHeight.
                                if (gd.GraphDesignerName == "Volume")
                                {
                                    foreach (KeyValuePair<string, GraphDesigner> k in this.graphInstContainer)
                                    {
                                        if (k.Key == "CandleChart")
                                        {
                                            if (k.Value.IndicatorRatio == gd.IndicatorRatio)
                                            {
                                                k.Value.htGraph = gd.htGraph;
                                                if (NAme == this.panelUc.cmbGraph.Text)
                                                {
                                                    if (Pelralix.TradeTiger.Global.UserInfo.DicModule.ContainsKey(Pelralix.TradeTiger.Global.Constants.eAccessModule.BidAsk) || Pelralix.TradeTiger.Global.UserInfo.BidAskPanel)
                                                    {
                                                        k.Value.htGraph = k.Value.htGraph + this.BidPanelHeight;
                                                    }
                                                }
                                                k.Value.changeInHeight = gd.changeInHeight;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Both branches give identical results and differ only in statement order.
                    // Above: height minus DiffY and changeInHeight minus its percentage. Below:
                    // height plus DiffY, top minus DiffY, changeInHeight plus its percentage, and
                    // changeInTop minus its percentage.
                    if (this.DiffY > 0)
                    {
                        graphInstContainer[this.aboveGraphName].htGraph = graphInstContainer[this.aboveGraphName].htGraph - DiffY;
                        graphInstContainer[this.belowGraphName].htGraph = graphInstContainer[this.belowGraphName].htGraph + DiffY;
                        graphInstContainer[this.aboveGraphName].changeInHeight = graphInstContainer[this.aboveGraphName].changeInHeight - YChangePercInAboveGr;
                        graphInstContainer[this.belowGraphName].changeInHeight = graphInstContainer[this.belowGraphName].changeInHeight + YChangePercInBelowGr;
                        graphInstContainer[this.belowGraphName].yTopLeft = graphInstContainer[this.belowGraphName].yTopLeft - DiffY;
                        graphInstContainer[this.belowGraphName].changeInTop = graphInstContainer[this.belowGraphName].changeInTop - YChangePercInBelowGr;
                    }
                    else
                    {
                        graphInstContainer[this.aboveGraphName].htGraph = graphInstContainer[this.aboveGraphName].htGraph - DiffY;
                        graphInstContainer[this.belowGraphName].htGraph = graphInstContainer[this.belowGraphName].htGraph + DiffY;
                        graphInstContainer[this.belowGraphName].yTopLeft = graphInstContainer[this.belowGraphName].yTopLeft - DiffY;
                        graphInstContainer[this.aboveGraphName].changeInHeight = graphInstContainer[this.aboveGraphName].changeInHeight - YChangePercInAboveGr;
                        graphInstContainer[this.belowGraphName].changeInHeight = graphInstContainer[this.belowGraphName].changeInHeight + YChangePercInBelowGr;
                        graphInstContainer[this.belowGraphName].changeInTop = graphInstContainer[this.belowGraphName].changeInTop - YChangePercInBelowGr;
                    }
                    /* To update rectangles with latest changed values */
                    foreach (GraphDesigner gd in this.graphInstContainer.Values)
                    {
                        // isAreaAdjusted is never cleared here, so a pane flagged by any earlier
                        // drag is rebuilt on every move.
                        if (gd.isAreaAdjusted)
                        {
                            // The float geometry is truncated to int. The label and title bar keep
                            // their sizes and only move to the new top.
                            gd.recGraphArea = new Rectangle((int)gd.xTopLeft, (int)gd.yTopLeft, (int)gd.widthGraph, (int)gd.htGraph);
                            gd.recClientAreaLabel = new Rectangle((int)gd.xTopLeft, (int)gd.yTopLeft, gd.recClientAreaLabel.Width, gd.recClientAreaLabel.Height);
                            gd.recClientAreTitleBar = new Rectangle(gd.recClientAreTitleBar.X, (int)gd.yTopLeft, gd.recClientAreTitleBar.Width, gd.recClientAreTitleBar.Height);
                            // yBottom is the height minus the label height, not an absolute
                            // coordinate, while yTop is absolute: the top plus the label height.
                            gd.yBottom = gd.htGraph - gd.recClientAreaLabel.Height;
                            gd.yTop = gd.yTopLeft + gd.recClientAreaLabel.Height;
                            if (gd.GraphDesignerName == "Hline" || gd.GraphDesignerName == "Vline")
                            {
                                // Hline and Vline panes get lineX1 and lineX2 set from the area's
                                // bottom and top Y values.
                                gd.lineX1 = gd.recGraphArea.Bottom;
                                gd.lineX2 = gd.recGraphArea.Y;
                            }
                        }
                    }
                }
            }
            catch (Exception err)
            {
                // Changes made before the exception stay applied. The full exception text is
                // reported.
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.RaiseError(this, "Chart -> GraphContainer() -> MouseMoveMapChart() -> Error: " + err.ToString());
            }
        }

        /// <summary>
        /// Rebuilds each visible, non-blank pane's base height from its ratio and adds
        /// changeInHeight percent of it. Any mismatch between that sum and the control height goes
        /// to the pane named by cmbGraph, by rewriting its changeInHeight. Example: Height 600 with
        /// ratios 3 and 1 gives bases 450 and 150. If the cmbGraph pane is the 150 one with a
        /// change of 10% (15) and the other has -2% (-9), the sum is 606. The 6 surplus leaves 9,
        /// so the new change is 9/150*100 = 6%.
        /// </summary>
        public void AreaAdjustment()
        {
            try
            {
                //to recalculate ratio
                int total = graphInstContainer.Values.Where(it => it.IsVisible == true && it.IsBlankGraph == false).Sum(data => data.IndicatorRatio);
                double height = 0;
                double volumeHeight = 0;
                foreach (GraphDesigner gd in graphInstContainer.Values.OrderBy(it => it.sequenceNum))
                {
                    if (gd.IsBlankGraph == false && gd.IsVisible == true)
                    {
                        // The cast applies to the product, so the division by total is integer
                        // division. Example: 600*3/4 = 450.
                        gd.htGraph = (int)(this.Height * gd.IndicatorRatio) / total;
                        float heightChng = (float)(gd.htGraph * gd.changeInHeight) / 100;
                        // volumeHeight keeps the pixel change of the pane matching cmbGraph. If
                        // several match, the last one in sequence order wins. If none match, it
                        // stays 0.
                        if (gd.GraphDesignerName == this.panelUc.cmbGraph.Text)
                        {
                            volumeHeight = heightChng;
                        }
                        height = height + gd.htGraph + heightChng;
                    }
                }
                if (height < this.Height)
                {
                    // A shortfall is added to the cmbGraph pane's existing pixel change and
                    // converted back to a percentage of its base height.
                    double recordingLastVolume = this.Height - height + volumeHeight;
                    this.graphInstContainer[this.panelUc.cmbGraph.Text].changeInHeight = ((recordingLastVolume) / this.graphInstContainer[this.panelUc.cmbGraph.Text].htGraph) * 100;
                }
                if (height > this.Height)
                {
                    // An excess is taken from the cmbGraph pane's pixel change. This can make its
                    // changeInHeight negative.
                    double extra = height - this.Height;
                    double updatedVolume = volumeHeight - extra;
                    this.graphInstContainer[this.panelUc.cmbGraph.Text].changeInHeight = (updatedVolume / this.graphInstContainer[this.panelUc.cmbGraph.Text].htGraph) * 100;
                }
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.RaiseError(this, "Chart -> GraphContainer() -> AreaAdjustment() -> Error: " + ex.ToString());
            }
        }

        /// <summary>
        /// Returns true when e.Y is within one pixel of some pane's top edge. Example: a top of 200
        /// matches e.Y from 199 to 201. Every entry is tested regardless of visibility. The top of
        /// the cmbGraph pane and of panes following it is pushed down by BidPanelHeight. A pane
        /// whose ratio equals the total of visible ratios is not tested.
        /// </summary>
        private bool IsAnyChartAvailable(MouseEventArgs e)
        {
            int tot = 0;
            try
            {
                foreach (GraphDesigner gd in graphInstContainer.Values)
                {
                    tot += (gd.IsVisible == true && gd.IsBlankGraph == false) ? gd.IndicatorRatio : 0;
                }
                foreach (GraphDesigner gd in graphInstContainer.Values)
                {
                    string NAme = graphcon_dicReferenceGraph[gd.UniqueKey];
                    Rectangle rt = gd.recGraphArea;
                    int y = rt.Y;
                    if (NAme == this.panelUc.cmbGraph.Text || gd.GraphDesignerName == this.panelUc.cmbGraph.Text)
                    {
                        y += BidPanelHeight;
                    }
                    if (gd.IndicatorRatio != tot)
                    {
                        if ((y <= (e.Y + 1)))
                        {
                            if (y >= (e.Y - 1))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // On error, the method reports it and falls through to return false.
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.RaiseError(this, "Chart -> GraphContainer() -> IsAnyChartAvailable() -> Error: " + ex.ToString());
            }
            return false; //no chart is there which match your requirement
        }

        /// <summary>
        /// Rebuilds the pitchfork's level lines. Its four defining points are converted to pixels,
        /// and existing lines in its series are deleted. Each level in pfLevelList then adds a line
        /// from a level point between x4 and x2, and a line from a level point between x4 and x3
        /// with the level negated. Both lines run to where GetPixelsOfPoints projects the point,
        /// using bigGap. Levels above 1 also add two lines back to the pitchfork's X3 and X2
        /// anchors.
        /// </summary>
        public void ModifyChartLines(ref PitchFork pf)
        {
            try
            {
                PointF x1ToPixels = new PointF();
                PointF x2ToPixels = new PointF();
                PointF x3ToPixels = new PointF();
                PointF x4ToPixels = new PointF();
                ModifyPitchForkChartLines(pf, ref x1ToPixels, ref x2ToPixels, ref x3ToPixels, ref x4ToPixels);
                float bigGap = CalculateBigGap(x1ToPixels.X, x4ToPixels.X, x1ToPixels.Y, x4ToPixels.Y);
                PointF pointsFifthIndexValue = PitchForkhandler.GetPixelsOfPoints(this, x1ToPixels.X, x1ToPixels.Y, bigGap, x1ToPixels, x2ToPixels, x3ToPixels, PitchForkhandler.GetPriceOfIndex(pf));
                PointF EndPoint = new PointF(pointsFifthIndexValue.X, pointsFifthIndexValue.Y);
                string toolName = this.GetPitchforkToolName((ITool)pf);

                // Check whether PitchFork Object has chartlines inside it. If yes then delete those lines.
                PitchForkhandler.DeletePitchForkLines(pf.PitchForkLineSeries);

                foreach (PFLevelData pfLevelData in pf.pfLevel.pfLevelList)
                {
                    float plusPointFifthIndexValue = PitchForkLevelsHandler.GetLevel(pfLevelData);
                    PointF Temp = this.CalculateAndSetLines(x4ToPixels, x2ToPixels, plusPointFifthIndexValue);
                    PointF startLineplusPointFifthIndexValue = PitchForkhandler.GetPixelsOfPoints(this, Temp.X, Temp.Y, bigGap, x1ToPixels, x2ToPixels, x3ToPixels, PitchForkhandler.GetPriceOfIndex(pf));

                    // The int GetYValue returns from the projected X pixel is used as an index
                    // into lstPriceDataFut. An X of exactly 0 is replaced with
                    // graphData.RecordCount.
                    int yAxisposplusIndexCalName = this.GetYValue((int)startLineplusPointFifthIndexValue.X, false);
                    if (startLineplusPointFifthIndexValue.X == 0)
                    {
                        yAxisposplusIndexCalName = graphData.RecordCount;
                    }
                    float yAxisTickplusIndexCalName = this.GetYTick((int)startLineplusPointFifthIndexValue.Y, toolName);

                    int yAxisposplusIndicatorFifthIndexValue = this.GetYValue((int)Temp.X, false);
                    float yAxisTickplusIndicatorFifthIndexValue = this.GetYTick((int)Temp.Y, toolName);

                    string StrTimeAtStartLocationPlus = string.Empty;
                    string StrDateAtStartLocationPlus = string.Empty;
                    string StrTimeAtEndLocationPlus = string.Empty;
                    string StrDateAtEndLocationPlus = string.Empty;

                    // An index past the end is clamped to the last record only when
                    // cmbLookBackRange has items. Otherwise, the range check below leaves the time
                    // and date strings empty.
                    if (yAxisposplusIndicatorFifthIndexValue >= lstPriceDataFut.Count)
                    {
                        if (panelUc.cmbLookBackRange.Items.Count > 0)
                        {
                            yAxisposplusIndicatorFifthIndexValue = lstPriceDataFut.Count - 1;
                        }
                    }

                    if (yAxisposplusIndicatorFifthIndexValue >= 0)
                    {
                        if (yAxisposplusIndicatorFifthIndexValue <= lstPriceDataFut.Count - 1)
                        {
                            StrTimeAtStartLocationPlus = lstPriceDataFut[yAxisposplusIndicatorFifthIndexValue].Time.ToString();
                            StrDateAtStartLocationPlus = lstPriceDataFut[yAxisposplusIndicatorFifthIndexValue].Date;
                        }
                    }

                    if (yAxisposplusIndexCalName >= lstPriceDataFut.Count)
                    {
                        if (panelUc.cmbLookBackRange.Items.Count > 0)
                        {
                            yAxisposplusIndexCalName = lstPriceDataFut.Count - 1;
                        }
                    }

                    if (yAxisposplusIndexCalName >= 0)
                    {
                        if (yAxisposplusIndexCalName <= lstPriceDataFut.Count - 1)
                        {
                            StrTimeAtEndLocationPlus = lstPriceDataFut[yAxisposplusIndexCalName].Time.ToString();
                            StrDateAtEndLocationPlus = lstPriceDataFut[yAxisposplusIndexCalName].Date;
                        }
                    }

                    // The level point is the line's start and the projection is its end. The level
                    // value is stored with the line.
                    ChartLine plusChartLineFifthIndex = new ChartLine(pfLevelData.LineSegmentHorizonal, yAxisposplusIndicatorFifthIndexValue, yAxisTickplusIndicatorFifthIndexValue, yAxisposplusIndexCalName, yAxisTickplusIndexCalName, StrTimeAtStartLocationPlus, StrTimeAtEndLocationPlus, StrDateAtStartLocationPlus, StrDateAtEndLocationPlus, pfLevelData.fillColor, pfLevelData.lineColor, pfLevelData.lineWidth, Constants.ToolType.PitchFork, plusPointFifthIndexValue, false, 0);

                    PitchForkhandler.AddAChartLineToPitchFork(pf.PitchForkLineSeries, plusChartLineFifthIndex);
                    // This is the same process mirrored on the x4–x3 side. Its line stores the
                    // negated level.
                    PointF EndPointPlus = this.CalculateAndSetLines(x4ToPixels, x3ToPixels, plusPointFifthIndexValue);
                    PointF startLineplusChartLineFifthIndex = PitchForkhandler.GetPixelsOfPoints(this, EndPointPlus.X, EndPointPlus.Y, bigGap, x1ToPixels, x2ToPixels, x3ToPixels, PitchForkhandler.GetPriceOfIndex(pf));
                    int yAxisposplusIndexCalNamePlus = this.GetYValue((int)startLineplusChartLineFifthIndex.X, false);
                    if (startLineplusChartLineFifthIndex.X == 0)
                    {
                        yAxisposplusIndexCalNamePlus = graphData.RecordCount;
                    }
                    float yAxisTickplusIndexCalNamePlus = this.GetYTick((int)startLineplusChartLineFifthIndex.Y, toolName);

                    int yAxisposplusChartLineFifthIndex = this.GetYValue((int)EndPointPlus.X, false);
                    float yAxisTickplusChartLineFifthIndex = this.GetYTick((int)EndPointPlus.Y, toolName);

                    string StrTimeAtStartLocationPlusEnd = string.Empty;
                    string StrDateAtStartLocationPlusEnd = string.Empty;
                    string StrTimeAtEndLocationPlusEnd = string.Empty;
                    string StrDateAtEndLocationPlusEnd = string.Empty;

                    if (yAxisposplusChartLineFifthIndex >= lstPriceDataFut.Count)
                    {
                        if (panelUc.cmbLookBackRange.Items.Count > 0)
                        {
                            yAxisposplusChartLineFifthIndex = lstPriceDataFut.Count - 1;
                        }
                    }

                    if (yAxisposplusChartLineFifthIndex >= 0)
                    {
                        if (yAxisposplusChartLineFifthIndex <= lstPriceDataFut.Count - 1)
                        {
                            StrTimeAtStartLocationPlusEnd = lstPriceDataFut[yAxisposplusChartLineFifthIndex].Time.ToString();
                            StrDateAtStartLocationPlusEnd = lstPriceDataFut[yAxisposplusChartLineFifthIndex].Date;
                        }
                    }

                    if (yAxisposplusIndexCalNamePlus >= lstPriceDataFut.Count)
                    {
                        if (panelUc.cmbLookBackRange.Items.Count > 0)
                        {
                            yAxisposplusIndexCalNamePlus = lstPriceDataFut.Count - 1;
                        }
                    }

                    if (yAxisposplusIndexCalNamePlus >= 0)
                    {
                        if (yAxisposplusIndexCalNamePlus <= lstPriceDataFut.Count - 1)
                        {
                            StrTimeAtEndLocationPlusEnd = lstPriceDataFut[yAxisposplusIndexCalNamePlus].Time.ToString();
                            StrDateAtEndLocationPlusEnd = lstPriceDataFut[yAxisposplusIndexCalNamePlus].Date;
                        }
                    }

                    ChartLine plusChartLineChartLineFifthIndex = new ChartLine(pfLevelData.LineSegmentHorizonal, yAxisposplusChartLineFifthIndex, yAxisTickplusChartLineFifthIndex, yAxisposplusIndexCalNamePlus, yAxisTickplusIndexCalNamePlus, StrTimeAtStartLocationPlusEnd, StrTimeAtEndLocationPlusEnd, StrDateAtStartLocationPlusEnd, StrDateAtEndLocationPlusEnd, pfLevelData.fillColor, pfLevelData.lineColor, pfLevelData.lineWidth, Constants.ToolType.PitchFork, (plusPointFifthIndexValue * -1), false, 0);

                    PitchForkhandler.AddAChartLineToPitchFork(pf.PitchForkLineSeries, plusChartLineChartLineFifthIndex);

                    // Only levels above 1 get the extra lines, from each side's level point to the
                    // pitchfork's X3 and X2 index, tick, time and date. These lines store 0 as the
                    // level and 2 as the final argument.
                    if (plusPointFifthIndexValue > 1)
                    {
                        ChartLine FibLine;
                        FibLine = new ChartLine(pfLevelData.LineSegmentHorizonal, yAxisposplusChartLineFifthIndex, yAxisTickplusChartLineFifthIndex, pf.X3Index, pf.Y3Tick, StrTimeAtStartLocationPlusEnd, pf.X3Time, StrDateAtStartLocationPlusEnd, pf.X3Date, pfLevelData.fillColor, pfLevelData.lineColor, pfLevelData.lineWidth, Constants.ToolType.PitchFork, 0, false, 2);
                        ChartLine fibLineValue = new ChartLine(pfLevelData.LineSegmentHorizonal, yAxisposplusIndicatorFifthIndexValue, yAxisTickplusIndicatorFifthIndexValue, pf.X2Index, pf.Y2Tick, StrTimeAtStartLocationPlus, pf.X2Time, StrDateAtStartLocationPlus, pf.X2Date, pfLevelData.fillColor, pfLevelData.lineColor, pfLevelData.lineWidth, Constants.ToolType.PitchFork, 0, false, 2);
                        PitchForkhandler.AddAChartLineToPitchFork(pf.PitchForkLineSeries, FibLine);
                        PitchForkhandler.AddAChartLineToPitchFork(pf.PitchForkLineSeries, fibLineValue);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors here are reported with a null sender, and the lines built so far remain
                // in the series.
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.RaiseError(null, "Chart -> GraphContainer() -> ModifyChartLines() -> Error: " + ex.Message + ex.StackTrace);
            }
        }
        /// <summary>
        /// Scans AlertList.SerializedAlerts for entries with the same AlertID. The result is true
        /// when a stored entry has a nonzero, non-null TriggeredPrice, a non-null TriggeredDate and
        /// field 17 of its '$'-separated DataObjectString equal to MapType. If the passed alert's
        /// field 17 equals StaticData.CustomAlert, the scan stops at the first matching ID,
        /// returning true only for AlertTabName 7, 8 or 9. Otherwise the scan continues through
        /// later entries with the same ID.
        /// </summary>
        public bool IsMappedAlertTriggered(AlertList objAlert, string MapType)
        {
            bool blnValue = false;
            try
            {
                foreach (AlertList varAL in AlertList.SerializedAlerts)
                {
                    if ((objAlert.AlertID == varAL.AlertID))
                    {
                        if (((varAL.TriggeredPrice != 0) && (varAL.TriggeredPrice != null)) && (varAL.TriggeredDate != null))
                        {
                            // Field 17 is the eighteenth '$'-separated value. A shorter string
                            // throws, and the catch returns false because blnValue is set only
                            // just before a break.
                            if (varAL.DataObjectString.Split(new char[] { '$' })[17] == MapType)
                            {
                                blnValue = true;
                                break;
                            }
                        }

                        // This test uses the passed alert's string, not the stored entry's, so it
                        // gives the same answer for every matching entry.
                        if ((objAlert.DataObjectString.Split(new char[] { '$' })[17] == StaticData.CustomAlert))
                        {
                            if ((objAlert.AlertTabName != 7) && (objAlert.AlertTabName != 8) && (objAlert.AlertTabName != 9))
                            {
                                break;
                            }
                            else
                            {
                                blnValue = true;
                                break;
                            }
                        }
                    }
                }
                return blnValue;
            }
            catch (Exception ex)
            {
                // The text labelled MapType actually carries the stack trace.
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.RaiseError(this, "Chart -> GraphContainer() -> IsMappedAlertTriggered() -> Error: " + ex.Message + " MapType: " + ex.StackTrace);
                return blnValue;
            }
        }
    }
}
