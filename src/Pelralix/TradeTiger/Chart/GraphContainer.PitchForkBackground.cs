/*
 * Shades the bands of a chart pitchfork tool with translucent polygons. It also provides two chart
 * helpers: one picks a base graph and one counts alerts for a trade line.
 * FillPitcForkBackgroundAdvanced first resolves the pivot, median target and outer tines, then
 * CalculatePitchFork_Median_Tip turns them into start and end points for the median and both outer
 * lines. The level overload of GetPitchforkMedianPointForLevels then places each percentage line
 * between the median and a tine. Each band is a four-point polygon filled with the shared aqw
 * brush, whose alpha comes from the pitchfork's transparency setting, and any invalid X coordinate
 * ends the whole paint pass.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Research;
namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
    {
        /// <summary>
        /// Paints into e.Graphics during a Paint event, and a pitchfork that fails the median
        /// parameter's IsValid check draws nothing. Both pens created here are disposed in the
        /// finally block, including on every early return, and any exception is logged instead of
        /// leaving the method.
        /// </summary>
        public void FillPitcForkBackgroundAdvanced(PitchFork pf, System.Windows.Forms.PaintEventArgs e)
        {
            PointF iPoint1 = new PointF();
            PointF iPoint2 = new PointF();
            System.Drawing.Pen pnLevels = null;
            System.Drawing.Pen pnParallelLines = null;
            try
            {
                if (!Tools.Instance.GetMedianParameter.IsValid(pf))
                    return;
                PointF pfPivot = new PointF();
                PointF pfUpper = new PointF();
                PointF pfLower = new PointF();
                PointF pfMedianTarget = new PointF();
                // Starts as the trend colour and, when an Is500 entry exists, takes the colour,
                // width and dash style of the pitchfork's configured rectangle pen.
                pnParallelLines = Colours.Returncolor_T(Colours.ForeTrendColour);

                // border is passed by ref to every PointIsValid call, so whatever that check
                // writes carries over from one vertex to the next within this pass.
                float border = 0;

                // Fills pivot, upper, lower and median target from the pitchfork;
                // CalculatePitchFork_Median_Tip reads all four, so this call must come first.
                this.GetPitchforkMedianPointForLevels(pf, ref pfPivot, ref pfUpper, ref pfLower, ref pfMedianTarget);
                float fMedianSlope;
                PointF pfLevelStart, pfLevelEnd, pfMedianStart, pfMedianEnd, pfUpperStart, pfUpperEnd, pfLowerStart, pfLowerEnd;
                // Returns the start and end of the median, upper and lower lines plus the median
                // slope, and that slope is reused for every level below; the pfLevelStart and
                // pfLevelEnd values returned here are placeholders that each level resets.
                this.CalculatePitchFork_Median_Tip(pf, ref pfPivot, ref pfUpper, ref pfLower, ref pfMedianTarget, out fMedianSlope, out pfLevelStart, out pfLevelEnd, out pfMedianStart, out pfMedianEnd, out pfUpperStart, out pfUpperEnd, out pfLowerStart, out pfLowerEnd);
                // Default fill colour; every FillPolygon call below is preceded by a
                // transparency-adjusted colour taken from that band's own line.
                aqw.Color = Tools.Instance.GetMedianParameter.GetColor(pf);
                PointF[] points = new PointF[4];
                // Takes the first fibonacci entry flagged Is500; when one exists, the region
                // between the median and each outer tine is laid out and its vertices validated
                // before any level is shaded.
                PFLevelData pfHide = Tools.Instance.GetPitchForkFiboValueList(pf).FirstOrDefault(p => p.Is500);
                pnLevels = Colours.Returncolor_T(Colours.ForeTrendColour);
                if (pfHide != null && (pfHide.Is500))
                {
                    System.Drawing.Pen pnRectangle = Tools.Instance.ColorOfTools.PitchConfigurations(this, pf, 1f);
                    pnParallelLines.Color = pnRectangle.Color;
                    pnParallelLines.Width = pnRectangle.Width;
                    pnParallelLines.DashStyle = pnRectangle.DashStyle;
                    // Alpha is the transparency setting cast to int; Color.FromArgb throws
                    // ArgumentException outside 0 to 255, and the catch block logs that.
                    aqw.Color = Color.FromArgb((int)Tools.Instance.GetMedianParameter.GetTransparency(pf), pnParallelLines.Color);
                    // With the slope type off, the vertex order depends on one case: the median
                    // ends on the pivot and the pivot sits above the graph rectangle's bottom. In
                    // that case the upper and median endpoints are taken in reverse order.
                    if (!Tools.Instance.GetMedianParameter.GetSlopeType(pf))
                    {
                        if (Tools.Instance.MathCalculations.IsSamePoint(pfMedianEnd, pfPivot)
                            && pfPivot.Y < Tools.Instance.GetRect(graphInstContainer[pf.GraphName]).Bottom)
                        {
                            points[0] = pfMedianTarget;
                            points[1] = pfUpperEnd;
                            points[2] = pfUpperStart;
                            points[3] = pfMedianStart;
                        }
                        else
                        {
                            points[0] = pfMedianTarget;
                            points[1] = pfUpperStart;
                            points[2] = pfUpperEnd;
                            points[3] = pfMedianEnd;
                        }
                    }
                    else
                    {
                        // In the sloped type two vertices are pinned to X = 0, at the heights of
                        // the median target and of the upper line's start.
                        iPoint1 = new PointF(0f, pfMedianTarget.Y);
                        iPoint2 = new PointF(0f, pfUpperStart.Y);
                        points[0] = iPoint1;
                        points[1] = iPoint2;
                        points[2] = pfUpperEnd;
                        points[3] = pfMedianEnd;
                    }

                    // Each X is handed to PointIsValid as text; the first failure returns at once,
                    // so no level band is painted for this pitchfork in this pass.
                    foreach (var point in points)
                    {
                        var tmpx = point.X;
                        if (!Tools.Instance.MathCalculations.PointIsValid(tmpx.ToString(), ref border))
                            return;
                    }

                    // The lower tine region uses the same reversal test as the upper one, and it
                    // is laid out the same way whatever the slope type.
                    if (Tools.Instance.MathCalculations.IsSamePoint(pfMedianEnd, pfPivot)
                        && pfPivot.Y < Tools.Instance.GetRect(graphInstContainer[pf.GraphName]).Bottom)
                    {
                        points[0] = pfMedianTarget;
                        points[1] = pfLowerEnd;
                        points[2] = pfLowerStart;
                        points[3] = pfMedianStart;
                    }
                    else
                    {
                        points[0] = pfMedianTarget;
                        points[1] = pfLowerStart;
                        points[2] = pfLowerEnd;
                        points[3] = pfMedianEnd;
                    }

                    foreach (var point in points)
                    {
                        var tmpx = point.X;
                        if (!Tools.Instance.MathCalculations.PointIsValid(tmpx.ToString(), ref border))
                            return;
                    }
                }
                //finally fill up all the levels
                Tools.Instance.MathCalculations.SortValues(pf.PitchForkSeries);
                // Collects the distinct positive percentages of visible lines and then sorts them,
                // so each level can find the percentage just before its own and shade only the
                // band between the two.
                List<float> Percentages = new List<float>();
                foreach (var item in pf.PitchForkLineSeries)
                {
                    if (Tools.Instance.MiscSupport.GetFibonacciIsVisible(item))
                    {
                        if (Tools.Instance.MiscSupport.GetPercentage(item) > 0)
                        {
                            if (!Percentages.Contains(Tools.Instance.MiscSupport.GetPercentage(item)))
                                Percentages.Add(Tools.Instance.MiscSupport.GetPercentage(item ));
                        }
                    }   
                }
                Tools.Instance.MathCalculations.SortValues(Percentages);
                // Each pitchfork level is shaded only from its positive-percentage line whose
                // PurposeOfLine equals the level index. A level with no such line, or with that
                // line hidden, draws no fill.
                for (int level = 0; level <= pf.PitchForkSeries.Count - 1; level++)
                {
                    ChartLine firstLineSerie = pf.PitchForkLineSeries.FirstOrDefault(p => p.PercentageValue > 0 && p.PurposeOfLine == level);
                    if (firstLineSerie != null)
                    {
                        if (Tools.Instance.MiscSupport.GetFibonacciIsVisible(firstLineSerie))
                        {
                            ChartLine pptLine;
                            float fromPercentage;
                            fromPercentage = 0;
                            // Finds the neighbour before this line's percentage. With Percentages
                            // ordered {38.2, 50, 61.8}, a 50 line gives fromPercentage 38.2, and a
                            // 38.2 line gives 0, meaning the band starts at the median. A
                            // percentage not in the list leaves 0, and the index-0 test runs first
                            // so Percentages[index - 1] is never read at index 0.
                            for (int index = 0; index < Percentages.Count(); index++)
                            {
                                if (index == 0)
                                {
                                    if (Tools.Instance.MiscSupport.GetPercentage(firstLineSerie) == Percentages[index])
                                    {
                                        fromPercentage = 0;
                                        break;
                                    }
                                }
                                if (Tools.Instance.MiscSupport.GetPercentage(firstLineSerie) == Percentages[index])
                                {
                                    fromPercentage = Percentages[index - 1];
                                    break;
                                }
                            }
                            // The line bounding this band on its inner side is the first line
                            // whose PercentageValue equals fromPercentage.
                            pptLine = pf.PitchForkLineSeries.FirstOrDefault(v => v.PercentageValue == fromPercentage);

                            pfLevelStart = new PointF();
                            pfLevelEnd = new PointF();
                            PointF pfPrevStart = new PointF();
                            PointF pfPrevEnd = new PointF();

                            pnLevels.Color = Tools.Instance.MiscSupport.GetLineColor(firstLineSerie);
                            pnLevels.DashStyle = Tools.Instance.MiscSupport.GetLineDashStyle(firstLineSerie);
                            pnLevels.Width = Tools.Instance.MiscSupport.GetLineWidth(firstLineSerie);

                            // A zero fromPercentage means the band runs from the median line out
                            // to this level; otherwise it runs between the previous level's line
                            // and this one.
                            if (fromPercentage == 0f)
                            {
                                // Through ref this also rewrites pfPivot and pfMedianTarget with
                                // freshly resolved values before setting this level's start and
                                // end.
                                this.GetPitchforkMedianPointForLevels(pf, ref pfPivot, ref pfMedianTarget, fMedianSlope, firstLineSerie, ref pfLevelStart, ref pfLevelEnd);
                                if (!Tools.Instance.GetMedianParameter.GetSlopeType(pf))
                                {
                                    if (Tools.Instance.MathCalculations.IsSamePoint(pfMedianEnd, pfPivot)
                                        && pfPivot.Y < Tools.Instance.GetRect(graphInstContainer[pf.GraphName]).Bottom)
                                    {
                                        // In the reversed layout the order of the level's two
                                        // endpoints also depends on whether the level end lies
                                        // right of X = 0.
                                        if (pfLevelEnd.X > 0f)
                                        {
                                            points[0] = pfMedianTarget;
                                            points[1] = pfLevelEnd;
                                            points[2] = pfLevelStart;
                                            points[3] = pfMedianStart;
                                        }
                                        else
                                        {
                                            points[0] = pfMedianTarget;
                                            points[1] = pfLevelStart;
                                            points[2] = pfLevelEnd;
                                            points[3] = pfMedianStart;
                                        }
                                    }
                                    else
                                    {
                                        points[0] = pfMedianTarget;
                                        points[1] = pfLevelStart;
                                        points[2] = pfLevelEnd;
                                        points[3] = pfMedianEnd;
                                    }
                                }
                                else
                                {
                                    // In the sloped type the band spans the whole median line,
                                    // from its start to its end.
                                    points[0] = pfMedianStart;
                                    points[1] = pfLevelStart;
                                    points[2] = pfLevelEnd;
                                    points[3] = pfMedianEnd;
                                }
                            }
                            else
                            {
                                this.GetPitchforkMedianPointForLevels(pf, ref pfPivot, ref pfMedianTarget, fMedianSlope, firstLineSerie, ref pfLevelStart, ref pfLevelEnd);
                                // Both lines are projected with the same median slope, giving the
                                // polygon this level's start, the previous start, the previous
                                // end, then this level's end. A fresh array is allocated here,
                                // while the median-based branch overwrites the existing one.
                                this.GetPitchforkMedianPointForLevels(pf, ref pfPivot, ref pfMedianTarget, fMedianSlope, pptLine, ref pfPrevStart, ref pfPrevEnd);
                                points = new PointF[4];
                                points[0] = pfLevelStart;
                                points[1] = pfPrevStart;
                                points[2] = pfPrevEnd;
                                points[3] = pfLevelEnd;
                            }

                            // Alpha comes from the pitchfork's transparency and the colour from
                            // this level's line, so each band keeps its own line's colour.
                            aqw.Color = Color.FromArgb((int)Tools.Instance.GetMedianParameter.GetTransparency(pf), Tools.Instance.MiscSupport.GetLineColor(firstLineSerie));
                            foreach (var point in points)
                            {
                                var tmpx = point.X;
                                if (!Tools.Instance.MathCalculations.PointIsValid(tmpx.ToString(), ref border))
                                    return;
                            }

                            // A band is filled only when its first vertex lies left of WidthGraph;
                            // a skipped band still lets the mirror side and the next level run.
                            if (points[0].X < this.WidthGraph)
                                e.Graphics.FillPolygon(aqw, points);
                            // The mirror band reuses the fromPercentage found for the positive
                            // line, negated, so both sides share the same band boundaries. It is
                            // reached only when this level's positive line exists and is visible,
                            // and the negative line's own visibility is not consulted.
                            ChartLine pptMirrorLine = pf.PitchForkLineSeries.FirstOrDefault(v => v.PercentageValue == -fromPercentage);
                            ChartLine secondchartLineSerie = pf.PitchForkLineSeries.FirstOrDefault(p => p.PercentageValue < 0 && p.PurposeOfLine == level);
                            if (secondchartLineSerie != null)
                            {
                                pfLevelStart = new PointF();
                                pfLevelEnd = new PointF();
                                PointF pfPrevMirrorStart = new PointF();
                                PointF pfPrevMirrorEnd = new PointF();

                                pnLevels.Color = Tools.Instance.MiscSupport.GetLineColor(secondchartLineSerie);
                                pnLevels.DashStyle = Tools.Instance.MiscSupport.GetLineDashStyle(secondchartLineSerie);
                                pnLevels.Width = Tools.Instance.MiscSupport.GetLineWidth(secondchartLineSerie);

                                // The vertex layout is identical to the positive side; only the
                                // level line differs, and its negative percentage places it toward
                                // the lower tine.
                                if (fromPercentage == 0f)
                                {
                                    this.GetPitchforkMedianPointForLevels(pf, ref pfPivot, ref pfMedianTarget, fMedianSlope, secondchartLineSerie, ref pfLevelStart, ref pfLevelEnd);
                                    if (!Tools.Instance.GetMedianParameter.GetSlopeType(pf))
                                    {
                                        if (Tools.Instance.MathCalculations.IsSamePoint(pfMedianEnd, pfPivot)
                                            && pfPivot.Y < Tools.Instance.GetRect(graphInstContainer[pf.GraphName]).Bottom)
                                        {
                                            if (pfLevelEnd.X > 0f)
                                            {
                                                points[0] = pfMedianTarget;
                                                points[1] = pfLevelEnd;
                                                points[2] = pfLevelStart;
                                                points[3] = pfMedianStart;
                                            }
                                            else
                                            {
                                                points[0] = pfMedianTarget;
                                                points[1] = pfLevelStart;
                                                points[2] = pfLevelEnd;
                                                points[3] = pfMedianStart;
                                            }
                                        }
                                        else
                                        {
                                            points[0] = pfMedianTarget;
                                            points[1] = pfLevelStart;
                                            points[2] = pfLevelEnd;
                                            points[3] = pfMedianEnd;
                                        }
                                    }
                                    else
                                    {
                                        points[0] = pfMedianStart;
                                        points[1] = pfLevelStart;
                                        points[2] = pfLevelEnd;
                                        points[3] = pfMedianEnd;
                                    }
                                }
                                else
                                {
                                    this.GetPitchforkMedianPointForLevels(pf, ref pfPivot, ref pfMedianTarget, fMedianSlope, secondchartLineSerie, ref pfLevelStart, ref pfLevelEnd);
                                    this.GetPitchforkMedianPointForLevels(pf, ref pfPivot, ref pfMedianTarget, fMedianSlope, pptMirrorLine, ref pfPrevMirrorStart, ref pfPrevMirrorEnd);
                                    points = new PointF[4];
                                    points[0] = pfLevelStart;
                                    points[1] = pfPrevMirrorStart;
                                    points[2] = pfPrevMirrorEnd;
                                    points[3] = pfLevelEnd;
                                }

                                // The mirror band is coloured from the negative line, with the
                                // same pitchfork transparency as alpha.
                                aqw.Color = Color.FromArgb((int)Tools.Instance.GetMedianParameter.GetTransparency(pf), Tools.Instance.MiscSupport.GetLineColor(secondchartLineSerie));
                                foreach (var point in points)
                                {
                                    var tmpx = point.X;
                                    if (!Tools.Instance.MathCalculations.PointIsValid(tmpx.ToString(), ref border))
                                        return;
                                }
                                if (points[0].X < this.WidthGraph)
                                    e.Graphics.FillPolygon(aqw, points);
                            }
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                // Logs the message and the stack trace; anything already drawn on e.Graphics in
                // this pass stays on screen.
                Tools.Instance.Warning_log.Report_Error(
                        GeneralEvents.Reference, this, Tools.CastIgnite(84465) + Ex.Message
                        + Tools.CastIgnite(1008) + Ex.StackTrace);
            }
            finally
            {
                if (pnLevels != null) pnLevels.DisposeSafely();
                if (pnParallelLines != null) pnParallelLines.DisposeSafely();
            }
        }

        /// <summary>
        /// Calculates the X and Y co ordinates for the Median line and for both outer lines
        /// Makes the call for CreatePitchFork
        /// </summary>
        private void CalculatePitchFork_Median_Tip(PitchFork pf, ref PointF pfPivot, ref PointF pfUpper, ref PointF pfLower, ref PointF pfMedianTarget, out float medSlope, out PointF pfStart, out PointF pfEnd, out PointF pfMedianStart, out PointF pfMedianEnd, out PointF pfUpperStart, out PointF pfUpperEnd, out PointF pfLowerStart, out PointF pfLowerEnd)
        {
            float x = pfPivot.X;
            float y = pfPivot.Y;
            PointF mPoint = new PointF(pfPivot.X, pfPivot.Y);
            // The median aims at the midpoint of the upper and lower anchors; for example, upper
            // (100, 40) and lower (100, 80) give (100, 60).
            float AJK1X = (pfUpper.X + pfLower.X) / 2;
            float AJK1Y = (pfUpper.Y + pfLower.Y) / 2;
            PointF AJK1Median = new PointF(AJK1X, AJK1Y);
            medSlope = Tools.Instance.MathCalculations.GetSlope(this, mPoint.X, AJK1Median.X, mPoint.Y, AJK1Median.Y);
            AJK1Median = Tools.Instance.MathCalculations.GetPointOfIntersection(this, x, y, medSlope, pfPivot, pfUpper, pfLower, Tools.Instance.GetMedianParameter.GetSlopeType(pf));
            pfStart = new PointF();
            pfEnd = new PointF();
            float startX = 0;
            // The median line starts at the first anchor's date and price converted to pixels;
            // intraday charts pass an empty time to GetPixelX, while other data types pass
            // Point1Time.
            float startY = this.GetPixelY(pf.Point1Price, pf.GraphName);
            AJK1X = pfMedianTarget.X;
            AJK1Y = pfMedianTarget.Y;
            if (this.GraphSettings.DataType != Constants.GraphDataType.Intraday)
                startX = this.GetPixelX(Convert.ToInt32(pf.Point1Date), pf.Point1Time);
            else
                startX = this.GetPixelX(Convert.ToInt32(pf.Point1Date), "");
            // Converts the median target back to a bar index and a price. Quotes.Items is indexed
            // directly, so an index outside the list throws, and the caller's catch receives it.
            int barIndex = this.GetBarIndex((int)pfMedianTarget.X, false);
            float price = this.GetPriceFromPixel((int)pfMedianTarget.Y, pf.GraphName);
            int dateValue = this.GraphData.Quotes.Items[barIndex].Date;
            string dateText = dateValue.ToString();
            string timeText = this.GraphData.Quotes.Items[barIndex].Time;
            pfStart = new PointF(startX, startY);
            pfEnd = new PointF(AJK1X, AJK1Y);
            // The slope is recomputed from the pivot to the median target; this value is the one
            // returned through medSlope and used for both outer lines and every level.
            medSlope = Tools.Instance.MathCalculations.GetSlope(this, pfPivot.X, pfMedianTarget.X, pfPivot.Y, pfMedianTarget.Y);
            // Describes the median as a ChartLine from the first anchor's index, price, date and
            // time to the target bar's price, date and time, which CreatePitchFork then draws
            // from.
            ChartLine ac = Tools.Instance.MyAccuInfo.NewAccuinfo(true, pf.Point1Index, pf.Point1Price, barIndex, price, pf.Point1Date, dateText, pf.Point1Time, timeText
                , ColorComboBox.DiagramAtt, ColorComboBox.LineAtt, ColorComboBox.FillAtt, Constants.ToolType.PitchFork, 0f, true
                , 1);
            // Both flags are reset to false before every SetColor call, since SetColor receives
            // them by ref and each line starts from the same state.
            bool transpTimeArea = false;
            bool _inversePrice = false;
            SetColor(ref pfPivot, ref pfUpper, ref pfLower, ref transpTimeArea, ref _inversePrice, Tools.Instance.GetMedianParameter.GetSlopeType(pf));
            // CreatePitchFork updates pfStart and pfEnd through ref, so they are copied out right
            // away, before the next line's call reuses them.
            GraphDesigner g1 = this.CreatePitchFork(ref startX, ac, ref pfStart, ref pfEnd, ref AJK1X, ref startY, ref AJK1Y, transpTimeArea, _inversePrice, pf.GraphName);
            pfMedianStart = new PointF(pfStart.X, pfStart.Y);
            pfMedianEnd = new PointF(pfEnd.X, pfEnd.Y);

            startX = pfUpper.X;
            startY = pfUpper.Y;
            // Each outer line starts at its own anchor and runs parallel to the median, ending
            // where GetPointOfIntersection places it using medSlope.
            PointF pfUpperCross = Tools.Instance.MathCalculations.GetPointOfIntersection(this, pfUpper.X, pfUpper.Y, medSlope, pfPivot, pfUpper, pfLower, Tools.Instance.GetMedianParameter.GetSlopeType(pf));
            AJK1X = pfUpperCross.X;
            AJK1Y = pfUpperCross.Y;
            barIndex = this.GetBarIndex((int)pfUpperCross.X, false);
            price = this.GetPriceFromPixel((int)pfUpperCross.Y, pf.GraphName);
            dateValue = this.GraphData.Quotes.Items[barIndex].Date;
            dateText = dateValue.ToString();
            timeText = this.GraphData.Quotes.Items[barIndex].Time;
            // Same ChartLine shape as the median, built from the second anchor and the bar and
            // price under the upper line's end.
            ChartLine ac1 = Tools.Instance.MyAccuInfo.NewAccuinfo(true, pf.Point2Index, pf.Point2Price, barIndex, price, pf.Point2Date, dateText, pf.Point2Time, timeText, ColorComboBox.DiagramAtt, ColorComboBox.LineAtt, ColorComboBox.FillAtt, Constants.ToolType.PitchFork, 1f, false
                , 0);
            transpTimeArea = false;
            _inversePrice = false;
            SetColor(ref pfPivot, ref pfUpper, ref pfLower, ref transpTimeArea, ref _inversePrice, Tools.Instance.GetMedianParameter.GetSlopeType(pf));
            GraphDesigner g2 = this.CreatePitchFork(ref startX, ac1, ref pfStart, ref pfEnd, ref AJK1X, ref startY, ref AJK1Y, transpTimeArea, _inversePrice, pf.GraphName);
            pfUpperStart = new PointF(pfStart.X, pfStart.Y);
            pfUpperEnd = new PointF(pfEnd.X, pfEnd.Y);
            // If the upper line collapses to a single point, its start falls back to the upper
            // anchor; the lower line has no such fallback.
            if (Tools.Instance.MathCalculations.IsSamePoint(pfUpperStart, pfUpperEnd))
            {
                pfUpperStart = pfUpper;
            }

            startX = pfLower.X;
            startY = pfLower.Y;
            PointF pfLowerCross = Tools.Instance.MathCalculations.GetPointOfIntersection(this, pfLower.X, pfLower.Y, medSlope, pfPivot, pfUpper, pfLower, Tools.Instance.GetMedianParameter.GetSlopeType(pf));
            AJK1X = pfLowerCross.X;
            AJK1Y = pfLowerCross.Y;
            barIndex = this.GetBarIndex((int)pfLowerCross.X, false);
            price = this.GetPriceFromPixel((int)pfLowerCross.Y, pf.GraphName);
            dateValue = this.GraphData.Quotes.Items[barIndex].Date;
            dateText = dateValue.ToString();
            timeText = this.GraphData.Quotes.Items[barIndex].Time;
            // Same ChartLine shape again, built from the third anchor and the bar and price under
            // the lower line's end.
            ChartLine ac2 = Tools.Instance.MyAccuInfo.NewAccuinfo(true, pf.Point3Index, pf.Point3Price, barIndex, price, pf.Point3Date, dateText, pf.Point3Time, timeText, ColorComboBox.DiagramAtt, ColorComboBox.LineAtt, ColorComboBox.FillAtt, Constants.ToolType.PitchFork, 1f, false
                , 0);
            transpTimeArea = false;
            _inversePrice = false;
            SetColor(ref pfPivot, ref pfUpper, ref pfLower, ref transpTimeArea, ref _inversePrice, Tools.Instance.GetMedianParameter.GetSlopeType(pf));
            GraphDesigner g3 = this.CreatePitchFork(ref startX, ac2, ref pfStart, ref pfEnd, ref AJK1X, ref startY, ref AJK1Y, transpTimeArea, _inversePrice, pf.GraphName);
            pfLowerStart = new PointF(pfStart.X, pfStart.Y);
            pfLowerEnd = new PointF(pfEnd.X, pfEnd.Y);
        }

        /// <summary>
        /// Places one percentage line. It resolves the fork geometry again, then puts the start
        /// between the median target and the upper tine for a positive percentage, or the lower
        /// tine for a negative one (using its absolute value). The end is projected parallel to the
        /// median with medSlope.
        /// </summary>
        private void GetPitchforkMedianPointForLevels(PitchFork pf, ref PointF pfPivot, ref PointF pfMedianTarget, float medSlope, ChartLine levelLine, ref PointF pfLevelStart, ref PointF pfLevelEnd)
        {
            try
            {
                string graphName = GetToolGraphName((ITool)pf);
                PointF pfUpper = new PointF();
                PointF pfLower = new PointF();
                // Rewrites pfPivot and pfMedianTarget through ref, so the caller's copies change
                // as well.
                this.GetPitchforkMedianPointForLevels(pf, ref pfPivot, ref pfUpper, ref pfLower, ref pfMedianTarget);
                if (Tools.Instance.MiscSupport.GetPercentage(levelLine) < 0f)
                {
                    pfLevelStart = GetPointAtPercentage(pfMedianTarget, pfLower, Tools.Instance.MiscSupport.GetPercentage(levelLine) * -1f);
                }
                else
                {
                    pfLevelStart = GetPointAtPercentage(pfMedianTarget, pfUpper, Tools.Instance.MiscSupport.GetPercentage(levelLine));
                }
                pfLevelEnd = Tools.Instance.MathCalculations.GetPointOfIntersection(this, pfLevelStart.X, pfLevelStart.Y, medSlope, pfPivot, pfUpper, pfLower, Tools.Instance.GetMedianParameter.GetSlopeType(pf));
                float startX = pfLevelStart.X;
                float startY = pfLevelStart.Y;
                float endX = pfLevelEnd.X;
                float endY = pfLevelEnd.Y;
                Rectangle r1 = Tools.Instance.GetRect(graphInstContainer[graphName]);
                // CreatePitchFork adjusts the endpoints only when the end falls below the graph
                // rectangle's bottom or the sloped type is on; otherwise the raw projected points
                // are returned.
                if (endY > r1.Bottom || Tools.Instance.GetMedianParameter.GetSlopeType(pf))
                {
                    bool transpTimeArea = false;
                    bool _inversePrice = false;
                    SetColor(ref pfPivot, ref pfUpper, ref pfLower, ref transpTimeArea, ref _inversePrice, Tools.Instance.GetMedianParameter.GetSlopeType(pf));
                    this.CreatePitchFork(ref startX, levelLine, ref pfLevelStart, ref pfLevelEnd, ref endX, ref startY, ref endY, transpTimeArea, _inversePrice, graphName);
                }
            }
            catch (Exception Ex)
            {
                // Errors are logged, and the ref outputs keep whatever values were assigned before
                // the failure.
                Tools.Instance.Warning_log.Report_Error(
                        GeneralEvents.Reference, this, Tools.CastIgnite(84534) + Ex.Message
                        + Tools.CastIgnite(1008) + Ex.StackTrace);
            }
        }

        /// <summary>
        /// Returns a graph only when IsBaseName equals one of three base names. The key then chosen
        /// does not depend on which name matched: a key containing the second name wins, then the
        /// third, then the first. The result is null when the name is null, when it matches none of
        /// the three, or when no key contains any of them.
        /// </summary>
        public GraphDesigner GetBaseChart(string IsBaseName)
        {
            bool result = false;

            if (IsBaseName != null)
            {
                if (IsBaseName.Equals(Tools.CastIgnite(1781)) || IsBaseName.Equals(Tools.CastIgnite(3471))
                    || IsBaseName.Equals(Tools.CastIgnite(33591)) )
                {
                    result = true;
                }
                else result = false;
            }
            else
            {
                result = false;
            }
            GraphDesigner graph = null;
            if (result == true)
            {
                string firstBaseKey = graphInstContainer.Keys.FirstOrDefault(p => p.Contains(Tools.CastIgnite(1781)));
                string secondBaseKey = graphInstContainer.Keys.FirstOrDefault(p => p.Contains(Tools.CastIgnite(3471)));
                string thirdBaseKey = graphInstContainer.Keys.FirstOrDefault(p => p.Contains(Tools.CastIgnite(33591)));

                if (secondBaseKey != null)
                {
                    return graphInstContainer[secondBaseKey];
                }
                else if (thirdBaseKey != null)
                {
                    return graphInstContainer[thirdBaseKey];
                }
                else if (firstBaseKey != null)
                {
                    return graphInstContainer[firstBaseKey];
                }
            }
            return graph;
        }

        /// <summary>
        /// Counts alerts on zone rectangle tools that apply to the given trade line's contract and
        /// line type. Only ArgumentNullException is caught, returning 0, and other exception types
        /// reach the caller.
        /// </summary>
        public int GetAlertMapCount(Target1New line)
        {
            try
            {
                int status = 0;
                foreach (var tool in lstTools.OfType<ZoneRectangleNew>())
                {
                    if (tool.GetAlerts.Count > 0)
                    {
                        foreach (Pelralix.TradeTiger.Global.AlertList al in tool.GetAlerts)
                        {
                            // For each alert, gathers the serialized alerts that share its name;
                            // their flags decide which line types the alert can still be counted
                            // for.
                            List<Pelralix.TradeTiger.Global.AlertList> alistseri = new List<Pelralix.TradeTiger.Global.AlertList>();
                            foreach (Pelralix.TradeTiger.Global.AlertList alserlilist in Pelralix.TradeTiger.Global.AlertList.SerializedAlerts)
                            {
                                if (Tools.Instance.MyAlertList.GetName(alserlilist) == Tools.Instance.MyAlertList.GetName(al))
                                    alistseri.Add(alserlilist);
                            }
                            bool BuyFlag = false;
                            bool SellFlag = false;
                            bool ProfitFlag = false;
                            bool BTSTStbt = false;
                            foreach (Pelralix.TradeTiger.Global.AlertList seriallst in alistseri)
                            {
                                // Only serialized alerts with an AlertDateTime contribute. Field
                                // 17 of the '$'-split text selects the flag, and a lot set of 7, 8
                                // or 9 under the fourth value sets BTSTStbt.
                                if (seriallst.AlertDateTime != null)
                                {
                                    if (Tools.Instance.GetData.SplitReqParameter(Tools.Instance.GetData.ConvertToString(seriallst), '$')[17] == Tools.CastIgnite(35922))
                                        BuyFlag = true;
                                    if (Tools.Instance.GetData.SplitReqParameter(Tools.Instance.GetData.ConvertToString(seriallst), '$')[17] == Tools.CastIgnite(33378))
                                        SellFlag = true;
                                    if (Tools.Instance.GetData.SplitReqParameter(Tools.Instance.GetData.ConvertToString(seriallst), '$')[17] == Tools.CastIgnite(35925))
                                        ProfitFlag = true;
                                    if (Tools.Instance.GetData.SplitReqParameter(Tools.Instance.GetData.ConvertToString(seriallst), '$')[17] == Tools.CastIgnite(39977))
                                    {
                                        if (Tools.Instance.MyAlertList.GetLotSet(seriallst) == 7 || Tools.Instance.MyAlertList.GetLotSet(seriallst) == 8 || Tools.Instance.MyAlertList.GetLotSet(seriallst) == 9)
                                            BTSTStbt = true;
                                    }
                                }
                            }
                            // Normalizes the flags so that sell alone, profit alone, or any pair
                            // that includes buy all become buy, sell and profit together. Buy
                            // alone, sell with profit, and none stay unchanged; for example, only
                            // Sell set becomes all three after the first step.
                            if (SellFlag && !BuyFlag && !ProfitFlag)
                            {
                                BuyFlag = true;
                                ProfitFlag = true;
                            }
                            if (BuyFlag == true && SellFlag == true)
                            {
                                ProfitFlag = true;
                            }
                            else if (BuyFlag == true && ProfitFlag == true)
                            {
                                SellFlag = true;
                            }
                            if (ProfitFlag && !SellFlag && !BuyFlag)
                            {
                                BuyFlag = true;
                                SellFlag = true;
                            }

                            // Only alerts whose contract's script name equals the line's contract
                            // from the connection store, and whose value is not null, go on to the
                            // type checks.
                            if (Tools.Instance.MiscSupport.GetScriptName(Tools.Instance.MyAlertList.GetContract(al).Symbol) == Tools.Instance.Order.ContractFromConnectionStore(line))
                            {
                                if ((Tools.Instance.MyAlertList.GetValue(al) != null))
                                {
                                    // Each branch counts an alert only while its flag is false:
                                    // buy for bid price, sell for profit, profit for stop loss.
                                    // BTSTStbt must also be false, and the first '-' part of the
                                    // alert value must equal the combo box colour text.
                                    if (Tools.Instance.Order.PatternFromOrderTool(line) == Constants.ToolType.TradeLineBidPrice)
                                    {
                                        if ((Tools.Instance.MyAlertList.GetStopLossEntry(al) != Tools.CastIgnite(5219)) && (BuyFlag == false) && (BTSTStbt == false))
                                        {
                                            // Here continue moves on to the next alert of the same
                                            // tool, which has the same effect as not counting this
                                            // one.
                                            if (Tools.Instance.GetData.IsEmptyString(Tools.Instance.MyAlertList.GetStopLossEntry(al)) || Tools.Instance.GetData.SplitReqParameter(Tools.Instance.MyAlertList.GetValue(al), '-')[0] != Tools.Instance.Controls.ComboBoxColor(this).ToString())
                                                continue;
                                            else
                                                status++;
                                        }
                                    }
                                    else if (Tools.Instance.Order.PatternFromOrderTool(line) == Constants.ToolType.TradeLineProfit)
                                    {
                                        if ((Tools.Instance.MyAlertList.GetQuantityProfitinTicks(al) != Tools.CastIgnite(5219)) && (SellFlag == false))
                                        {
                                            if (Tools.Instance.GetData.SplitReqParameter(Tools.Instance.MyAlertList.GetValue(al), '-')[0] == Tools.Instance.Controls.ComboBoxColor(this).ToString() && BTSTStbt == false)
                                            {
                                                if (Tools.Instance.GetData.IsEmptyString(Tools.Instance.MyAlertList.GetQuantityProfitinTicks(al)))
                                                    continue;
                                                else
                                                    status++;
                                            }
                                        }
                                    }
                                    else if (Tools.Instance.Order.PatternFromOrderTool(line) == Constants.ToolType.TradeLineStopLoss)
                                    {
                                        if ((Tools.Instance.MyAlertList.GetChartBackGround(al) != Tools.CastIgnite(5219)) && (ProfitFlag == false))
                                        {
                                            if (Tools.Instance.GetData.SplitReqParameter(Tools.Instance.MyAlertList.GetValue(al), '-')[0] == Tools.Instance.Controls.ComboBoxColor(this).ToString() && BTSTStbt == false)
                                            {
                                                if (!Tools.Instance.GetData.IsEmptyString(Tools.Instance.MyAlertList.GetChartBackGround(al)))
                                                    status++;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // status sums matches over every tool and every alert, so an alert held by two
                // zone rectangles is counted once for each.
                return status;
            }
            catch (ArgumentNullException Ex)
            {
                Tools.Instance.Warning_log.Report_Error(
                GeneralEvents.Reference, this, Tools.CastIgnite(84551) + Ex.Message
                + Tools.CastIgnite(1008) + Ex.StackTrace);
                return 0;
            }
        }
    }

    
}
