/*
 * Helper methods of the chart control used while painting drawing tools, chiefly the pitchfork.
 * FillPitcForkBackground gets the pitchfork's four points from CalcoutPFP1P2P3. It extends the
 * upper, lower and zone lines through GetLineAxis, using flags from UpdateLineDrawType. It then
 * fills translucent polygons between those lines and between neighbouring level lines, taking the
 * shade colour from the pen built by GetPFLevelPenByPercentage. The other methods trim label text
 * to a bounded area, screen tool points, clamp points to the drawing area's bottom and choose
 * which bar list the chart uses. All but UpdateLineDrawType catch exceptions, log them through
 * GeneralEvents.WriteLog and return a fallback instead of throwing.
 */
#region Using Directives
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
using System.Collections.Generic;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Indicators;
#endregion
namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl
    {
        #region GetValidEntensionString
        /// <summary>
        /// Shortens label text so it fits inside the piece area. Each line is cut to a character
        /// budget when the horizontal bound is exceeded, and the text is cut after a line budget
        /// when the vertical bound is exceeded. The horizontal test adds intExtensionHeight to
        /// intXLocation, and the vertical test adds intExtensionWidth to intYLocation, exactly as
        /// written.
        /// </summary>
        private string GetValidEntensionString(string strText, float intXLocation, float intYLocation, float intExtensionWidth, float intExtensionHeight, float PeicewidthLocation, float PeiceHeightLocation, float ValidpeiceareaHeight, float ValidpeiceareaWidth)
        {
            // Both passes work on this copy, so if an exception is thrown the caller gets the text
            // as trimmed up to that point.
            string strValExt = strText;
            try
            {
                //Text Validation

                //Horizontal validation
                if (intXLocation + intExtensionHeight > ValidpeiceareaHeight + PeiceHeightLocation)
                {
                    string[] arrString = strValExt.Split('\n');
                    // The longest line sets the assumed character size (extension size divided by
                    // its length). An empty text gives length 0, so the budget below works out to
                    // -2 and every line becomes empty.
                    int intMaxLength = (arrString.OrderByDescending(item => item.Length).First()).Length;

                    for (int i = 0; i < arrString.Length; i++)
                    {
                        int intAvg = Convert.ToInt32((ValidpeiceareaHeight + PeiceHeightLocation - intXLocation) / (intExtensionHeight / intMaxLength)) - 2;
                        if (intAvg > 0)
                        {
                            if (arrString[i].Length > intAvg)
                                arrString[i] = arrString[i].Substring(0, intAvg);
                        }
                        else if (intAvg <= 0)
                            arrString[i] = "";
                    }
                    // Lines are split on '\n' but joined again with Constants.newline, so the
                    // result uses that separator.
                    strValExt = string.Join(Constants.newline, arrString);
                }

                //Vertical Validation
                if (intYLocation + intExtensionWidth > ValidpeiceareaWidth + PeicewidthLocation)
                {
                    // Gives how many lines fit. The extension width is shared out over the number
                    // of spaces in the original text. With no space in strText the whole width is
                    // taken as one line.
                    int intAvg = Convert.ToInt32((ValidpeiceareaWidth + PeicewidthLocation - intYLocation) / (intExtensionWidth / Math.Max(1, strText.Count(item => item == StaticConstant.space))));
                    if (intAvg > 0)
                    {
                        // Stays the whole text unless the intAvg-th separator is found, so text
                        // with fewer lines than fit comes back whole.
                        string strOutPut = strValExt;
                        int spacenum = 0;
                        for (int i = 0; i < strValExt.Length; i++)
                        {
                            // Counts each occurrence of Constants.newline with an ordinal compare.
                            // Example: free room 30, extension width 60 and 4 spaces give 60 / 4 =
                            // 15 per line, so intAvg is 2, and the text is cut where the second
                            // separator starts.
                            if (string.CompareOrdinal(strValExt, i, Constants.newline, 0, Constants.newline.Length) == 0 && spacenum < intAvg)
                            {
                                spacenum = spacenum + 1;
                                if (spacenum >= intAvg)
                                {
                                    // The cut ends before the separator, so no trailing separator
                                    // is left on the kept text.
                                    strOutPut = strValExt.Substring(0, i);
                                    break;
                                }
                            }
                        }
                        strValExt = strOutPut;
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure is logged and the method still returns the text as trimmed so far.
                GeneralEvents.WriteLog(GeneralEvents.Reference, this, StaticConstant.Error + ErrorConst.GetValidEntensionString + e.Message + StaticConstant.hypen + e.StackTrace);
            }
            return strValExt;
        }
        #endregion
        //This function is validation of the point drawing area for all tool.
        #region IsValidTool
        public bool IsValidTool(PointF p1, PointF p2)
        {
            // Starts false, so a caught exception reports the tool as invalid.
            bool boolvalidTool = false;
            try
            {
                // Both points at the origin are taken as points never set, and a NaN in any
                // coordinate also rejects the tool.
                if (p1.X == 0 && p1.Y == 0 && p2.X == 0 && p2.Y == 0)
                {
                    boolvalidTool = false;
                }
                else if (float.IsNaN(p1.X) || float.IsNaN(p1.Y) || float.IsNaN(p2.X) || float.IsNaN(p2.Y))
                {
                    boolvalidTool = false;
                }
                else
                {
                    boolvalidTool = true;
                }
                
                // Only the right edge of the control is checked, and only for X. Negative X values
                // and any Y value pass this test.
                if (p1.X > this.Width)
                {
                    boolvalidTool = false;    
                }
                if (p2.X > this.Width)
                {
                    boolvalidTool = false;
                }
            }
            catch (IndexOutOfRangeException ex)
            {
                GeneralEvents.WriteLog(GeneralEvents.Reference, this, StaticConstant.Error + ErrorConst.IsValidTool + ex.Message + StaticConstant.hypen + ex.StackTrace);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                GeneralEvents.WriteLog(GeneralEvents.Reference, this, StaticConstant.Error + ErrorConst.IsValidTool + ex.Message + StaticConstant.hypen + ex.StackTrace);
            }
            catch (KeyNotFoundException ex)
            {
                GeneralEvents.WriteLog(GeneralEvents.Reference, this, StaticConstant.Error + ErrorConst.IsValidTool + ex.Message + StaticConstant.hypen + ex.StackTrace);
            }
            catch (OverflowException ex)
            {
                GeneralEvents.WriteLog(GeneralEvents.Reference, this, StaticConstant.Error + ErrorConst.IsValidTool + ex.Message + StaticConstant.hypen + ex.StackTrace);
            }
            catch (Exception ex)
            {
                GeneralEvents.WriteLog(GeneralEvents.Reference, this, StaticConstant.Error + ErrorConst.IsValidTool + ex.Message + StaticConstant.hypen + ex.StackTrace);
            }
            return boolvalidTool;
        }
        /// <summary>
        /// Decides which extension lines a pitchfork needs from how Pt1 lies horizontally against
        /// pt2 and pt3. The flags are only ever set to true, never cleared, so callers must reset
        /// them first. Example: Pt1.X = 10, pt2.X = 50, pt3.X = 5. Pt1 is left of pt2 but not of
        /// pt3, and |10 - 50| = 40 is more than |10 - 5| = 5, so only needDownLine is set. The
        /// point parameters are passed by ref but are not changed.
        /// </summary>
        private static void UpdateLineDrawType(ref PointF Pt1, ref PointF pt2, ref PointF pt3, ref bool needUpLine, ref bool needDownLine, bool DrawType)
        {
            // When DrawType is true, both lines are needed and the positions are not compared.
            if (DrawType == true)
            {
                needUpLine = true;
                needDownLine = true;
            }
            else if (Pt1.X < pt2.X)
            {
                if (Pt1.X < pt3.X)
                {
                    needDownLine = true;
                }
                else if (Math.Abs(Pt1.X - pt2.X) > Math.Abs(Pt1.X - pt3.X))
                {
                    needDownLine = true;
                }
                else
                {
                    needUpLine = true;
                }
            }
            else if (Pt1.X < pt3.X)
            {
                if (Math.Abs(Pt1.X - pt2.X) > Math.Abs(Pt1.X - pt3.X))
                {
                    needUpLine = true;
                }
                else
                {
                    needDownLine = true;
                }
            }
            else
            {
                // Pt1 is at or right of both pt2 and pt3, so only the upper line is needed.
                needUpLine = true;
            }
        }
        #endregion
        #region GetPFLevelPenByPercentage
        /// <summary>
        /// Builds a pen matching the first line in the pitchfork's line series whose FibLevel
        /// equals Percentage. The pen is stored in the asa field and disposed on the next matching
        /// call, so callers must not keep or dispose it.
        /// </summary>
        public Pen GetPFLevelPenByPercentage(PitchFork pf, float Percentage)
        {
            try
            {
                foreach (ChartLine cLine in pf.PitchForkLineSeries)
                {
                    // This is an exact float comparison, so the level must equal the value passed
                    // in, for example 1.
                    if (cLine.FibLevel == Percentage)
                    {
                        // The previous pen is released before the field takes the new one, so only
                        // one pen is held at a time.
                        if (asa != null)
                            asa.Dispose();
                        asa = new Pen(cLine.Color);
                        asa.DashStyle = cLine.Style;
                        asa.Width = cLine.Width;
                        return asa;
                    }
                }
            }
            catch (Exception e)
            {
                GeneralEvents.WriteLog(GeneralEvents.Reference, this, StaticConstant.Error + ErrorConst.GetPFLevelPenByPercentage + e.Message + StaticConstant.hypen + e.StackTrace);
            }
            // Reached when no line matches or an exception occurs; it returns whatever pen the
            // field already holds, which may be null.
            return asa;
        }
        #endregion
        #region GetGraphDataItem
        /// <summary>
        /// Chooses the bar list the chart works on: Renko bars or Heikin-Ashi bars when the graph's
        /// Tag holds such a chart, otherwise the instance data model. The list object itself is
        /// returned, not a copy.
        /// </summary>
        public List<GraphDataItem> GetGraphDataItem()
        {
            try
            {
                List<GraphDataItem> lstGDI = new List<GraphDataItem>();
                // The graph key is this control's Name minus its first seven characters. A shorter
                // name throws, and the catch returns null.
                if (graphInstContainer[this.Name.Substring(7)].Tag != null)
                {
                    RenkoChart renkoChart = graphInstContainer[this.Name.Substring(7)].Tag as RenkoChart;
                    HeikinAshi heikin = graphInstContainer[this.Name.Substring(7)].Tag as HeikinAshi;
                    // The chart kind is matched against exact ChartType strings. A Renko or
                    // Heikin-Ashi Tag with another ChartType falls through to the instance data.
                    if (renkoChart != null && renkoChart.ChartType == "RenKo Chart")
                    {
                        lstGDI = renkoChart.lstRenkoGDI;
                    }
                    else if (heikin != null && heikin.ChartType == "HeikenAshi Chart")
                    {
                        lstGDI = heikin.lstHeiknGDI;
                        // Choosing Heikin-Ashi data also clears the Renko flag on graphData, while
                        // the Renko branch leaves that flag untouched.
                        graphData.isRenko = false;
                    }
                    else if (Instance != null)
                    {
                        lstGDI = Instance.DataModel.Data;
                    }
                }
                else
                {
                    // With no Tag and no Instance, the new empty list is returned.
                    if (Instance != null)
                    {
                        lstGDI = Instance.DataModel.Data;
                    }
                }
                return lstGDI;
            }
            catch (Exception e)
            {
                GeneralEvents.WriteLog(GeneralEvents.Reference, null, StaticConstant.Error + ErrorConst.GetGraphDataItem + e.Message + StaticConstant.hypen + e.StackTrace);
                // Callers get null on failure, unlike the empty list returned when there is simply
                // no data source.
                return null;
            }
        }
       #endregion
        #region FillPitcForkBackground
        /// <summary>
        /// Paints the pitchfork's shaded areas. It extends the upper line from pt4, the lower line
        /// from Pt2 and the zone line from pt3. It fills the area between the upper line and each
        /// of the other two, then fills bands between neighbouring visible level lines. Each GDI
        /// object created here is disposed in finally.
        /// </summary>
        public void FillPitcForkBackground(PitchFork pf, System.Windows.Forms.PaintEventArgs e)
        {
            SolidBrush brush = null;
            Pen tPen = null;
            Pen pen = null;
            try
            {
                string strGraphName = GetToolGraphName(pf);
                // Returns before any brush or pen is created, and finally copes with them still
                // being null.
                if (!pf.VisibleBackgroundFlag) return;
                PointF Pt1 = new PointF();
                PointF Pt2 = new PointF();
                PointF pt3 = new PointF();
                PointF pt4 = new PointF();
                float tmpValue = 0;
                brush = new SolidBrush(StaticValue.Background);
                pen = new Pen(StaticValue.Background);
                // Fills the four pitchfork points by ref; all later geometry is derived from them.
                CalcoutPFP1P2P3(pf, ref Pt1, ref Pt2, ref pt3, ref pt4);
                float PtStartX = Pt1.X, PtStartY = Pt1.Y;
                PointF PtStart = new PointF(Pt1.X, Pt1.Y);
                // The midpoint of Pt2 and pt3, which the first PtEndX is computed towards.
                float extEndX = (Pt2.X + pt3.X) / 2;
                float extEndY = (Pt2.Y + pt3.Y) / 2;
                PointF PtMid = new PointF(extEndX, extEndY);
                float PtEndX = GetPeiceAreaPoint(PtStart.X, PtMid.X, PtStart.Y, PtMid.Y);
                GetResultLinePoint(PtStartX, PtStartY, PtEndX, Pt1, Pt2, pt3, pf.DrawType);

                // Upper line extension
                PointF ptLineStart = new PointF();
                PointF ptLineEnd = new PointF();
                float extStartX = 0;
                float extStartY = GetExtension(pf.intUp, strGraphName);
                extEndX = pt4.X;
                extEndY = pt4.Y;
                if (this.ChartData.GraphDataType != Constants.GraphDataType.Intraday)
                {
                    extStartX = GetExtension(Convert.ToSingle(pf.UpExtensionAlignment), pf.UpExtFontColor);
                }
                else
                {
                    extStartX = GetExtension(Convert.ToSingle(pf.UpExtensionAlignment), "");
                }
                // The X pixel is truncated to int and mapped to a bar index. That index is used
                // directly in Instance.DataModel.Data for the label's index text and date.
                int intDaysUp = GetIndexAndValueForX((int)pt4.X, false);
                float yExt = DateTimeHelper.GetYPositionForDate(this, (int)pt4.Y, strGraphName);
                int intIndex = Instance.DataModel.Data[intDaysUp].Index;
                string strUpText = intIndex.ToString();
                string strDayUp = Instance.DataModel.Data[intDaysUp].DateString;
                ptLineStart = new PointF(extStartX, extStartY);
                ptLineEnd = new PointF(extEndX, extEndY);
                // PtEndX is recomputed along Pt1 to pt4, and this value is what the lower line,
                // the zone line and the level lines are extended to.
                PtEndX = GetPeiceAreaPoint(Pt1.X, pt4.X, Pt1.Y, pt4.Y);

                ChartLine UpLineWithVal = Global.GraphFunction.CreateChartLine(true, pf.UpExtensionTextVisibility, pf.intUp, intDaysUp, yExt, pf.UpExtensionAlignment, strUpText, pf.UpExtFontColor, strDayUp, Control.DefaultFont.Size, Control.DefaultFont.Name, Control.DefaultFont.Style, Global.Constants.ToolType.PitchFork, 0, true, 1);
                // Reset before each UpdateLineDrawType call because that method only sets flags to
                // true; stale values would carry over from the previous line.
                bool bflag = false;
                bool cflag = false;
                UpdateLineDrawType(ref Pt1, ref Pt2, ref pt3, ref bflag, ref cflag, pf.DrawType);
                GetLineAxis(ref extStartX, UpLineWithVal, ref ptLineStart, ref ptLineEnd, ref extEndX, ref extStartY, ref extEndY, bflag, cflag, strGraphName);
                // Copied right away because ptLineStart and ptLineEnd are reused and overwritten
                // by the next GetLineAxis call.
                PointF PtUp1 = new PointF(ptLineStart.X, ptLineStart.Y);
                PointF PtUp2 = new PointF(ptLineEnd.X, ptLineEnd.Y);

                // Lower line extension
                extStartX = Pt2.X;
                extStartY = Pt2.Y;
                PointF PtLower = GetResultLinePoint(Pt2.X, Pt2.Y, PtEndX, Pt1, Pt2, pt3, pf.DrawType);
                extEndX = PtLower.X;
                extEndY = PtLower.Y;
                int intDaysLwr = GetIndexAndValueForX((int)PtLower.X, false);
                float yExt2 = DateTimeHelper.GetYPositionForDate(this, (int)PtLower.Y, strGraphName);
                intIndex = Instance.DataModel.Data[intDaysLwr].Index;
                string strLwrText = intIndex.ToString();
                string strDayLwr = Instance.DataModel.Data[intDaysLwr].DateString;
                ChartLine DownLineWithVal = Global.GraphFunction.CreateChartLine(true, pf.LowerExtensionTextVisibility, pf.intDwn, intDaysLwr, yExt2, pf.LowerExtensionAlignment, strLwrText, pf.LwrExtFontColor, strDayLwr, Control.DefaultFont.Size, Control.DefaultFont.Name, Control.DefaultFont.Style, Global.Constants.ToolType.PitchFork, 1, false, 0);
                bflag = false;
                cflag = false;
                UpdateLineDrawType(ref Pt1, ref Pt2, ref pt3, ref bflag, ref cflag, pf.DrawType);
                GetLineAxis(ref extStartX, DownLineWithVal, ref ptLineStart, ref ptLineEnd, ref extEndX, ref extStartY, ref extEndY, bflag, cflag, strGraphName);
                PointF PtLwr1 = new PointF(ptLineStart.X, ptLineStart.Y);
                PointF PtLwr2 = new PointF(ptLineEnd.X, ptLineEnd.Y);
                // If the lower extension collapses to one point, its start is moved back to Pt2 so
                // the filled shape keeps a real edge.
                if (PtLwr1 == PtLwr2)
                    PtLwr1 = Pt2;

                // Zones line extation
                extStartX = pt3.X;
                extStartY = pt3.Y;
                PointF PtZone = GetResultLinePoint(pt3.X, pt3.Y, PtEndX, Pt1, Pt2, pt3, pf.DrawType);
                extEndX = PtZone.X;
                extEndY = PtZone.Y;
                int intDaysFib = GetIndexAndValueForX((int)PtZone.X, false);
                float yExt4 = DateTimeHelper.GetYPositionForDate(this, (int)PtZone.Y, strGraphName);
                intIndex = Instance.DataModel.Data[intDaysFib].Index;
                string strZoneText = intIndex.ToString();
                string strDayFib = Instance.DataModel.Data[intDaysFib].DateString;
                ChartLine FibsLineWithVal = Global.GraphFunction.CreateChartLine(true, pf.ZonesExtensionTextVisibility, pf.intZone, intDaysFib, yExt4, pf.ZonesExtensionAlignment, strZoneText, pf.ZoneExtFontColor, strDayFib, Control.DefaultFont.Size, Control.DefaultFont.Name, Control.DefaultFont.Style, Global.Constants.ToolType.PitchFork, 1, false, 0);
                bflag = false;
                cflag = false;
                UpdateLineDrawType(ref Pt1, ref Pt2, ref pt3, ref bflag, ref cflag, pf.DrawType);
                GetLineAxis(ref extStartX, FibsLineWithVal, ref ptLineStart, ref ptLineEnd, ref extEndX, ref extStartY, ref extEndY, bflag, cflag, strGraphName);
                PointF PtZone1 = new PointF(ptLineStart.X, ptLineStart.Y);
                PointF PtZone2 = new PointF(ptLineEnd.X, ptLineEnd.Y);

                // This colour applies only until the visible-level branch below replaces it.
                brush.Color = pf.BackgroundColor;
                // =========================================================================// for pith fork shade painting on Default//==========
                PointF[] pointList = new PointF[4];
                // The main shade is drawn only when the SolidLine2 level exists and is visible.
                PFLevelData data = pf.PitchForkSeries.FirstOrDefault(ele => ele.PenLevel == PitchForkLevel.SolidLine2);
                if (data != null && data.IsVisible)
                {
                    // The level 1 pen supplies only the colour; the pen is owned by the asa field,
                    // so it is not disposed here.
                    tPen = GetPFLevelPenByPercentage(pf, 1);
                    // pf.Transparency becomes the alpha channel. Color.FromArgb throws for values
                    // outside 0 to 255, which ends painting in the catch block.
                    brush.Color = Color.FromArgb((int)pf.Transparency, tPen.Color);
                    // FillPolygon joins points in array order. When the upper extension ends at
                    // Pt1 inside the drawing area, the lower line is walked in reverse and the
                    // shape closes on PtUp1 instead of PtUp2.
                    if (PtUp2 == Pt1 && Pt1.Y < graphInstContainer[strGraphName].DrawingArea.Height)
                    {
                        pointList[0] = pt4;
                        pointList[1] = PtLwr2;
                        pointList[2] = PtLwr1;
                        pointList[3] = PtUp1;
                    }
                    else
                    {
                        pointList[0] = pt4;
                        pointList[1] = PtLwr1;
                        pointList[2] = PtLwr2;
                        pointList[3] = PtUp2;
                    }
                    foreach (PointF point in pointList)
                    {
                        // If any point's X fails to parse back from its text, the whole method
                        // returns and the later areas are not drawn.
                        if (!float.TryParse(point.X.ToString(), out tmpValue))
                            return;
                    }
                    e.Graphics.FillPolygon(brush, pointList);

                    // Same ordering rule as above, applied to the area between the upper line and
                    // the zone line.
                    if (PtUp2 == Pt1 && Pt1.Y < graphInstContainer[strGraphName].DrawingArea.Height)
                    {
                        pointList[0] = pt4;
                        pointList[1] = PtZone2;
                        pointList[2] = PtZone1;
                        pointList[3] = PtUp1;
                    }
                    else
                    {
                        pointList[0] = pt4;
                        pointList[1] = PtZone1;
                        pointList[2] = PtZone2;
                        pointList[3] = PtUp2;
                    }
                    foreach (PointF point1 in pointList)
                    {
                        if (!float.TryParse(point1.X.ToString(), out tmpValue))
                            return;
                    }
                    e.Graphics.FillPolygon(brush, pointList);
                }
                // =========================================================================// for pith fork shade painting on Default//==========
                pf.PitchForkSeries.Sort();
                ChartLine clntmp1 = new ChartLine();
                ChartLine clntmp2 = new ChartLine();
                ChartLine clntmp = new ChartLine();
                // Walks the sorted levels and fills bands only for levels that have a visible
                // matching line in PitchForkLineSeries.
                for (int i = 0; i <= pf.PitchForkSeries.Count - 1; i++)
                {
                    ChartLine clnItm = pf.PitchForkLineSeries.FirstOrDefault(ele => ele.FibPenLevel == pf.PitchForkSeries[i].PenLevel);
                    if (clnItm != null && clnItm.FibIsVisible)
                    {
                        // clntmp1 and clntmp2 are cleared on each pass, so a missing neighbour at
                        // either end of the list stays null. clntmp1 is kept only when the previous
                        // level drew no band of its own.
                        clntmp1 = null;
                        clntmp2 = null;
                        clntmp = clnItm;
                        if (i > 0)
                        {
                            clntmp1 = pf.PitchForkLineSeries.FirstOrDefault(ele => ele.FibPenLevel == pf.PitchForkSeries[i - 1].PenLevel);
                            // The previous line is kept only when it is hidden or is the level 1
                            // line. Example: for sorted levels A (visible), B (hidden) and C
                            // (visible), the pass at C keeps B and fills B to C. The pass at A
                            // fills A to B through the next-neighbour case.
                            if (clntmp1 != null && clntmp1.FibIsVisible && clntmp1.FibLevel != 1)
                                clntmp1 = null;
                        }
                        // The next neighbour is taken whatever its visibility, so a band reaches
                        // up to a hidden next level.
                        if (i < pf.PitchForkSeries.Count - 1)
                        {
                            clntmp2 = pf.PitchForkLineSeries.FirstOrDefault(ele => ele.FibPenLevel == pf.PitchForkSeries[i + 1].PenLevel);
                        }

                        PointF fibPoint1 = new PointF();
                        PointF fibPoint2 = new PointF();
                        PointF fibPoint3 = new PointF();
                        PointF fibPoint4 = new PointF();
                        // Level 1 lines draw no band of their own here.
                        if (clnItm.FibLevel != 1)
                        {
                            if (clnItm != null && clntmp2 != null)
                            {
                                if (clnItm.FibColor != null && clntmp2.FibColor != null)
                                {
                                    pen.Color = clnItm.Color;
                                    pen.DashStyle = clnItm.Style;
                                    pen.Width = clnItm.Width;

                                    // CalculateFibLineData gives the two end points of a level
                                    // line along Pt1, pt4 and PtEndX. The two lines' points are
                                    // then joined as 1, 3, 4, 2 so the outline runs along one line
                                    // and back along the other.
                                    CalculateFibLineData(pf, ref Pt1, ref pt4, PtEndX, clnItm, ref fibPoint1, ref fibPoint2);
                                    CalculateFibLineData(pf, ref Pt1, ref pt4, PtEndX, clntmp2, ref fibPoint3, ref fibPoint4);
                                    pointList = new PointF[4];
                                    pointList[0] = fibPoint1;
                                    pointList[1] = fibPoint3;
                                    pointList[2] = fibPoint4;
                                    pointList[3] = fibPoint2;
                                    // The band from this level to the next takes the next level's
                                    // colour at the pitchfork's transparency.
                                    brush.Color = Color.FromArgb((int)pf.Transparency, clntmp2.Color);
                                    foreach (PointF point1 in pointList)
                                    {
                                        if (!float.TryParse(point1.X.ToString(), out tmpValue))
                                            return;
                                    }
                                    e.Graphics.FillPolygon(brush, pointList);
                                }
                            }
                            // The band from a kept previous level to this one takes this level's
                            // colour.
                            if (clntmp1 != null && clntmp != null)
                            {
                                if (clntmp1.FibColor != null && clntmp.FibColor != null)
                                {
                                    CalculateFibLineData(pf, ref Pt1, ref pt4, PtEndX, clntmp1, ref fibPoint1, ref fibPoint2);
                                    CalculateFibLineData(pf, ref Pt1, ref pt4, PtEndX, clntmp, ref fibPoint3, ref fibPoint4);
                                    pointList = new PointF[4];
                                    pointList[0] = fibPoint1;
                                    pointList[1] = fibPoint3;
                                    pointList[2] = fibPoint4;
                                    pointList[3] = fibPoint2;
                                    brush.Color = Color.FromArgb((int)pf.Transparency, clntmp.Color);
                                    foreach (PointF point1 in pointList)
                                    {
                                        if (!float.TryParse(point1.X.ToString(), out tmpValue))
                                            return;
                                    }
                                    e.Graphics.FillPolygon(brush, pointList);
                                }
                            }
                        }
                    }
                }
                // Normal exit; finally still disposes the brush and pen created here.
                return;
            }
            catch (Exception ex)
            {
                GeneralEvents.WriteLog(GeneralEvents.Reference, this, StaticConstant.Error + ErrorConst.FillPitcForkBackground + ex.Message + StaticConstant.hypen + ex.StackTrace);
            }
            finally
            {
                // Disposes only what was created; tPen belongs to the asa field and is left alone.
                if (brush != null)
                    brush.Dispose();
                if (pen != null)
                    pen.Dispose();
            }
        }

        #endregion
        #region GetValidPFBottom
        /// <summary>
        /// Moves any of the four points lying below the named graph's drawing area up to its bottom
        /// edge. Points above the top, with negative Y, are left unchanged. An unknown graph name
        /// throws on lookup and is logged, keeping any clamps already made.
        /// </summary>
        public void GetValidPFBottom(ref PointF p1, ref PointF p2, ref PointF p3, ref PointF p4, string GraphName)
        {
            try
            {
                if (p1.Y > (graphInstContainer[GraphName].DrawingArea.Height))
                    p1.Y = graphInstContainer[GraphName].DrawingArea.Height;
                if (p2.Y > (graphInstContainer[GraphName].DrawingArea.Height))
                    p2.Y = graphInstContainer[GraphName].DrawingArea.Height;

                if (p3.Y > (graphInstContainer[GraphName].DrawingArea.Height))
                    p3.Y = graphInstContainer[GraphName].DrawingArea.Height;
                if (p4.Y > (graphInstContainer[GraphName].DrawingArea.Height))
                    p4.Y = graphInstContainer[GraphName].DrawingArea.Height;
            }
            catch (Exception e)
            {
                GeneralEvents.WriteLog(GeneralEvents.Reference, this, StaticConstant.Error + ErrorConst.GetValidPFBottom + e.Message + StaticConstant.hypen + e.StackTrace);
            }
        }
        /// <summary>
        /// Two-point form of the same clamp, with the same logging on failure.
        /// </summary>
        public void GetValidPFBottom(ref PointF p1, ref PointF p2, string GraphName)
        {
            try
            {
                if (p1.Y > (graphInstContainer[GraphName].DrawingArea.Height))
                    p1.Y = graphInstContainer[GraphName].DrawingArea.Height;
                if (p2.Y > (graphInstContainer[GraphName].DrawingArea.Height))
                    p2.Y = graphInstContainer[GraphName].DrawingArea.Height;
            }
            catch (Exception e)
            {
                GeneralEvents.WriteLog(GeneralEvents.Reference, this, StaticConstant.Error + ErrorConst.GetValidPFBottom + e.Message + StaticConstant.hypen + e.StackTrace);
            }
        }
        #endregion
    }
}
