/*
 * Draws one Fibonacci arc tool onto a chart's Graphics. The tool's time and price anchors are
 * turned into pixel X and Y, and a trend line joins them. For each level, an arc is drawn around
 * the end anchor, with a radius equal to that level's percentage of the vertical pixel distance
 * between the anchors, and each arc is clipped by hand to the graph area's edges. Each level gets
 * a label built from alert counts, percentage and price, the first level can also show the start
 * time, and hovering a label shows a tooltip listing the arc's alerts. Triggered alerts then get a
 * marker box, and pen, brush and tooltip fields shared with the rest of the control are restyled
 * along the way.
 */
namespace Pelralix.TradeTiger.Chart
{
    using Pelralix.TradeTiger.Global;
    using static Pelralix.TradeTiger.Global.Constants;
    using Pelralix.TradeTiger.Indicators;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Printing;
    using System.Drawing.Text;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;

    public partial class GraphContainer : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Returns without drawing when the tool is not a FibonacciArc, its graph key is blank, an
        /// X coordinate equals the -99999 value checked below, the anchors fall outside the loaded
        /// price data, or both anchors lie outside the graph area; every exception is logged and
        /// swallowed here.
        /// </summary>
        private void DrawFibonacciArc(Graphics graphics, ITool tool)
        {
            // startPoint and endPoint later hold the anchors in whole pixels for label placement,
            // and arcBounds is reused as the bounding square of every level's circle.
            Point startPoint = default(Point);
            Point endPoint = default(Point);
            RectangleF arcBounds = default(RectangleF);
            try
            {
                FibonacciArc arc = tool as FibonacciArc;
                if (arc == null)
                {
                    return;
                }
                // Styles the art pen from the tool and records its color in
                // ToolStyle.LastUsedColor; ToolStyle.Current is reset from the chart settings on
                // every draw.
                art.Color = arc.LineStyle.Color;
                ToolStyle.LastUsedColor = art.Color;
                ToolStyle.Current = ChartSettings.Current.ToolStyle;
                art.DashStyle = arc.LineStyle.DashStyle;
                art.Width = arc.LineStyle.Width;
                // A blank or whitespace-only key leaves the arc without a graph, so nothing is
                // drawn.
                string graphKey = GetGraphKey(arc);
                if (graphKey.Trim().Length == 0)
                {
                    return;
                }
                // Default anchor points are filled in before any StartTime.Value or EndTime.Value
                // read below, which would otherwise throw on a missing time.
                if (arc.StartTime == null || arc.EndTime == null)
                {
                    SetDefaultToolPoints(arc, ToolType.FibonacciArc);
                }
                // Registers the tool with its graph when the container has no entry for the key,
                // so the lookup on the next line can find a GraphDesigner.
                if (!graphInstContainer.ContainsKey(graphKey))
                {
                    AddToolToGraph(arc, ToolType.FibonacciArc);
                }
                GraphDesigner gstate = graphInstContainer[graphKey];
                asp.Color = arc.LineStyle.Color;
                float startX = 0f;
                float endX = 0f;
                int startIndex = 0;
                int endIndex = 0;
                // Bar lookups pass the anchor rate for bar data and an empty string for
                // tick-by-tick data; the same split is repeated for the X coordinates below.
                if (GraphProperties.DataType != GraphDataType.TICKBYTICK)
                {
                    startIndex = GetBarIndex(arc.StartTime.Value, arc.StartRate);
                    endIndex = GetBarIndex(arc.EndTime.Value, arc.EndRate);
                }
                else
                {
                    startIndex = GetBarIndex(arc.StartTime.Value, "");
                    endIndex = GetBarIndex(arc.EndTime.Value, "");
                }
                // For this one graph key, X comes from bar indexes plus the stored offsets instead
                // of from the times. barsAfterStart caps the start offset: if CountBarsFrom
                // returns 10 the cap is 9, and a StartOffset of 12 then shifts both anchors by 9
                // bars instead of by their own offsets.
                if (graphKey == ResourceStrings.Get(33591))
                {
                    int barsAfterStart = CountBarsFrom(arc.StartTime.Value);
                    barsAfterStart--;
                    if (arc.StartOffset <= barsAfterStart)
                    {
                        startX = GetXForIndex(startIndex + arc.StartOffset);
                        endX = GetXForIndex(endIndex + arc.EndOffset);
                    }
                    else
                    {
                        startX = GetXForIndex(startIndex + barsAfterStart);
                        endX = GetXForIndex(endIndex + barsAfterStart);
                    }
                }
                else if (GraphProperties.DataType != GraphDataType.TICKBYTICK)
                {
                    startX = GetXCoordinate(arc.StartTime.Value, arc.StartRate);
                    endX = GetXCoordinate(arc.EndTime.Value, arc.EndRate);
                }
                else
                {
                    startX = GetXCoordinate(arc.StartTime.Value, "");
                    endX = GetXCoordinate(arc.EndTime.Value, "");
                }
                // Stops when either X equals -99999, before any label, line or arc uses it.
                if (startX == -99999d || endX == -99999d)
                {
                    return;
                }
                // Time labels are looked up from the X positions truncated to whole pixels.
                arc.StartTimeLabel = GetTimeLabel((int)startX, false);
                arc.EndTimeLabel = GetTimeLabel((int)endX, false);
                // With entries in lstPriceDataFut, an arc whose start precedes the first entry's
                // date or whose end follows the last entry's date is not drawn; an empty list
                // skips this check.
                if (lstPriceDataFut.Count > 0)
                {
                    if (lstPriceDataFut[0].Date > arc.StartTime.Value || lstPriceDataFut[lstPriceDataFut.Count - 1].Date < arc.EndTime.Value)
                    {
                        return;
                    }
                }
                // Anchor prices become pixel Y on this graph, truncated to int, and are reused for
                // clipping, the base radius and label placement.
                int startY = (int)GetYCoordinate(arc.StartPrice, graphKey);
                int endY = (int)GetYCoordinate(arc.EndPrice, graphKey);
                aql.DashStyle = arc.LineStyle.DashStyle;
                aql.Width = arc.LineStyle.Width;
                Rectangle graphArea;
                // For the selected tool both pens take the line style, and a Dash style gets an
                // explicit pattern of 4 units on and 4 off.
                if (arc.ToolId == ToolSelection.SelectedToolId)
                {
                    aql.Color = arc.LineStyle.Color;
                    aql.DashStyle = arc.LineStyle.DashStyle;
                    aql.Width = arc.LineStyle.Width;
                    art.Color = arc.LineStyle.Color;
                    art.Width = arc.LineStyle.Width;
                    art.DashStyle = arc.LineStyle.DashStyle;
                    if (arc.LineStyle.DashStyle == DashStyle.Dash)
                    {
                        aql.DashPattern = new float[] { 4, 4 };
                        art.DashPattern = new float[] { 4, 4 };
                    }
                    // Because && binds tighter than ||, this reads as Move, or Drag, or Select
                    // while editing with the tool moved from its original location; in those
                    // states the art pen draws the anchor line only when both anchors are inside
                    // the graph area.
                    if (Indicator.CurrentAction == IndicatorType.Move || (Indicator.CurrentAction == IndicatorType.Drag || Indicator.CurrentAction == IndicatorType.Select && ToolSelection.IsEditing && arc.CurrentLocation != arc.OriginalLocation))
                    {
                        graphArea = gstate.GraphArea;
                        if (graphArea.Contains((int)startX, startY))
                        {
                            graphArea = gstate.GraphArea;
                            if (graphArea.Contains((int)endX, endY))
                            {
                                graphics.DrawLine(art, startX, startY, endX, endY);
                            }
                        }
                    }
                }
                if ((arc.ToolId == ToolSelection.SelectedToolId && Indicator.CurrentAction == IndicatorType.Move) || (arc.ToolId == ToolSelection.SelectedToolId && Indicator.CurrentAction == IndicatorType.Drag))
                {
                    aql.Color = arc.LineStyle.Color;
                }
                else
                {
                    aql.Color = arc.LineStyle.Color;
                }
                // Whole-pixel anchors used by the label placement and the unclipped-arc test
                // further down.
                startPoint = new Point((int)startX, startY);
                endPoint = new Point((int)endX, endY);
                string levelRate = string.Empty;
                asq.Color = arc.LineStyle.Color;
                int levelIndex = 0;
                // The vertical pixel distance between the anchors is the 100% radius for every
                // level.
                float priceDistance = Math.Abs(startY - endY);
                // Returns only when both anchors lie outside the graph area; one visible anchor is
                // enough to continue.
                graphArea = gstate.GraphArea;
                if (!graphArea.Contains((int)startX, startY))
                {
                    graphArea = gstate.GraphArea;
                    if (!graphArea.Contains((int)endX, endY))
                    {
                        return;
                    }
                }
                float startYValue = startY;
                float chartTop = gstate.ClientAreaTop;
                graphArea = gstate.GraphArea;
                // When the start is at or below the area's bottom, GetBoundaryPoint finds where
                // the line from the end toward the start meets the boundary, and the line is drawn
                // from there to the end. Otherwise, with the end not below the bottom, the line is
                // drawn whole when both X values are left of the right edge, or cut at the
                // boundary when the end is past that edge; other combinations draw no line.
                if (startYValue >= chartTop + graphArea.Height)
                {
                    PointF boundaryPoint = GetBoundaryPoint(gstate, new PointF(endX, endY), new PointF(startX, startY), GetSlope(startX, endX, startY, endY), false, true);
                    graphics.DrawLine(aql, boundaryPoint.X, boundaryPoint.Y, endX, endY);
                }
                else
                {
                    float endYValue = endY;
                    graphArea = gstate.GraphArea;
                    if (endYValue <= gstate.ClientAreaTop + graphArea.Height)
                    {
                        graphArea = gstate.GraphArea;
                        if (startX < graphArea.Right && endX < graphArea.Right)
                        {
                            graphics.DrawLine(aql, startX, startY, endX, endY);
                        }
                        else if (endX > graphArea.Right)
                        {
                            PointF boundaryPoint = GetBoundaryPoint(gstate, new PointF(startX, startY), new PointF(endX, endY), GetSlope(startX, endX, startY, endY), true, false);
                            graphics.DrawLine(aql, startX, startY, boundaryPoint.X, boundaryPoint.Y);
                        }
                    }
                }
                // Each level is a percentage; levelIndex counts from 1 so the first level can
                // carry the start time label.
                foreach (float level in arc.Levels)
                {
                    levelIndex++;
                    string labelText = string.Empty;
                    // With a 200 pixel anchor distance, level 61.8 gives 200 × 61.8 / 100 = 123.6
                    // pixels; radiusX equals radiusY, so every arc is part of a circle.
                    float radiusY = priceDistance * level / 100f;
                    float radiusX = radiusY;
                    float levelY = 0f;
                    // In both X orders, the level's Y is the end anchor's Y plus the radius when
                    // the start price is below the end price, and minus the radius otherwise.
                    if (startX < endX)
                    {
                        if (arc.StartPrice < arc.EndPrice)
                        {
                            levelY = GetYCoordinate(arc.EndPrice, graphKey) + radiusY;
                        }
                        else
                        {
                            levelY = GetYCoordinate(arc.EndPrice, graphKey) - radiusY;
                        }
                    }
                    else if (arc.StartPrice < arc.EndPrice)
                    {
                        levelY = GetYCoordinate(arc.EndPrice, graphKey) + radiusY;
                    }
                    else
                    {
                        levelY = GetYCoordinate(arc.EndPrice, graphKey) - radiusY;
                    }
                    // A non-finite Y skips the level entirely.
                    if (float.IsNaN(levelY) || float.IsInfinity(levelY))
                    {
                        continue;
                    }
                    graphArea = gstate.GraphArea;
                    // Only levels strictly inside the band from ClientAreaTop to ClientAreaTop
                    // plus the graph area height go on to be drawn and labeled.
                    if (levelY >= gstate.ClientAreaTop + graphArea.Height)
                    {
                        continue;
                    }
                    if (levelY <= gstate.ClientAreaTop)
                    {
                        continue;
                    }
                    // The price at the level's Y, as decimal text, is both shown in the label and
                    // matched against the alerts.
                    decimal levelPrice = Convert.ToDecimal(GetPriceAtY((int)levelY, graphKey));
                    levelRate = levelPrice.ToString();
                    if (arc.Alerts.Count > 0)
                    {
                        // Alerts matching this level's price text are counted, minus those
                        // IsAlertExcludedFromCount picks out, and a positive result opens the
                        // label with that count wrapped in resource text.
                        IEnumerable<AlertList> levelAlerts = arc.Alerts.Where(alert => IsAlertAtLevel(alert, levelRate));
                        if (levelAlerts.Count() > 0)
                        {
                            IEnumerable<AlertList> excludedAlerts = levelAlerts.Where(IsAlertExcludedFromCount);
                            int alertCount = levelAlerts.Count() - excludedAlerts.Count();
                            if (alertCount > 0)
                            {
                                labelText = string.Concat(ResourceStrings.Get(45508), alertCount.ToString(), ResourceStrings.Get(83938));
                            }
                        }
                    }
                    // Percentage and price are appended after any alert count, each only when the
                    // arc's flag asks for it; with both flags off, the label holds just the count
                    // or stays empty.
                    if (arc.ShowPercentage && arc.ShowPrice)
                    {
                        labelText = string.Concat(labelText, level.ToString(), ResourceStrings.Get(84146), levelRate);
                    }
                    else if (arc.ShowPercentage)
                    {
                        labelText = string.Concat(labelText, level.ToString(), ResourceStrings.Get(83950));
                    }
                    else if (arc.ShowPrice)
                    {
                        labelText = string.Concat(labelText, levelRate);
                    }
                    // The arc counts as clipped on the right when its circle reaches past the
                    // graph area's right edge and the end anchor is below ClientAreaTop.
                    bool clippedRight = false;
                    if (levelY >= gstate.ClientAreaTop)
                    {
                        graphArea = gstate.GraphArea;
                        if (levelY <= gstate.ClientAreaTop + graphArea.Height)
                        {
                            graphArea = gstate.GraphArea;
                            if (endX + radiusX > graphArea.Right)
                            {
                                if (endY > gstate.ClientAreaTop)
                                {
                                    clippedRight = true;
                                }
                            }
                        }
                    }
                    if (clippedRight)
                    {
                        graphArea = gstate.GraphArea;
                        // The angle is in degrees: a 50 pixel gap to the right edge with a 50
                        // pixel radius gives atan(1) = 45. GDI+ measures arc angles clockwise from
                        // the positive X axis, so 0 to 180 is the lower half on screen.
                        double rightAngle = Math.Atan((graphArea.Right - endX) / radiusY) * 180d / Math.PI;
                        // A 0% level has zero radius and is skipped. This continue, like the
                        // others in the loop, also skips the level's label, the time label when it
                        // is the first level, and the tooltip check.
                        if (level == 0f)
                        {
                            continue;
                        }
                        // A start drawn lower on screen than the end gives the lower half, from
                        // the right-edge angle round to 180 degrees.
                        if (startY > endY)
                        {
                            arcBounds = new RectangleF(endX - radiusX, endY - radiusY, radiusX * 2f, radiusY * 2f);
                            graphics.DrawArc(aql, arcBounds, (float)rightAngle, (float)(180d - rightAngle));
                        }
                        else
                        {
                            // Otherwise the arc is drawn only while the circle's left side is left
                            // of the right edge, with the start and sweep chosen by whether the
                            // circle still reaches past that edge.
                            graphArea = gstate.GraphArea;
                            if (endX - radiusX < graphArea.Right)
                            {
                                arcBounds = new RectangleF(endX - radiusX, endY - radiusY, radiusX * 2f, radiusY * 2f);
                                graphArea = gstate.GraphArea;
                                if (endX + radiusX > graphArea.Right)
                                {
                                    graphics.DrawArc(aql, arcBounds, 180f, (float)(180d - rightAngle));
                                }
                                else
                                {
                                    graphics.DrawArc(aql, arcBounds, 0f, (float)(-rightAngle));
                                }
                            }
                        }
                    }
                    else if (startPoint.X < gstate.Width)
                    {
                        // This branch runs for unclipped arcs whose start anchor X is less than
                        // gstate.Width; a 0% level has zero radius and is skipped here too.
                        if (level == 0f)
                        {
                            continue;
                        }
                        if (startY > endY)
                        {
                            // End anchor above ClientAreaTop: topAngle is the atan of the gap from
                            // endY down to ClientAreaTop over the radius, in degrees, and the
                            // visible part is built around it.
                            if (endY < gstate.ClientAreaTop)
                            {
                                if (levelY < gstate.ClientAreaTop)
                                {
                                    continue;
                                }
                                // When the circle passes the control's width, the sweep starts at
                                // the right-edge angle and runs 90 − sideAngle + topAngle degrees.
                                if (endX + radiusX > gstate.Width)
                                {
                                    double topAngle = Math.Atan((gstate.ClientAreaTop - endY) / radiusY) * 180d / Math.PI;
                                    graphArea = gstate.GraphArea;
                                    double sideAngle = Math.Atan((graphArea.Right - endX) / radiusY) * 180d / Math.PI;
                                    arcBounds = new RectangleF(endX - radiusX, endY - radiusY, radiusX * 2f, radiusY * 2f);
                                    graphics.DrawArc(aql, arcBounds, (float)sideAngle, (float)(90d - sideAngle + topAngle));
                                }
                                else
                                {
                                    double topAngle = Math.Atan((gstate.ClientAreaTop - endY) / radiusY) * 180d / Math.PI;
                                    arcBounds = new RectangleF(endX - radiusX, endY - radiusY, radiusX * 2f, radiusY * 2f);
                                    // A NaN angle skips the level.
                                    if (double.IsNaN(topAngle))
                                    {
                                        continue;
                                    }
                                    // The sweep spans 2 × topAngle centered on 90 degrees, the
                                    // bottom of the circle.
                                    graphics.DrawArc(aql, arcBounds, (float)(90d - topAngle), (float)(2d * topAngle));
                                }
                            }
                            else
                            {
                                // With the end anchor inside the area, the full lower half is
                                // drawn.
                                arcBounds = new RectangleF(endX - radiusX, endY - radiusY, radiusX * 2f, radiusY * 2f);
                                graphics.DrawArc(aql, arcBounds, 0f, 180f);
                            }
                        }
                        else
                        {
                            // A start not below the end on screen gives upper-half arcs.
                            float endYPosition = endY;
                            graphArea = gstate.GraphArea;
                            if (endYPosition >= gstate.ClientAreaTop + graphArea.Height)
                            {
                                graphArea = gstate.GraphArea;
                                // This is how far the end anchor lies below the area's bottom.
                                // Only the part of the circle above that line is visible.
                                float overflow = endY - (gstate.ClientAreaTop + graphArea.Height);
                                // remaining is how far the circle rises above the bottom line; a
                                // negative value means the circle lies wholly below it, and the
                                // level is skipped.
                                double remaining = radiusY - overflow;
                                if (remaining < 0d)
                                {
                                    continue;
                                }
                                // The check above keeps the square root's argument non-negative.
                                // With radius 100 and overflow 60: remaining is 40, chord is 80,
                                // atan(0.5) is 26.57 degrees, and doubling gives 53.13, so the arc
                                // runs from 216.87 for 106.26 degrees, centered on 270, the top of
                                // the circle.
                                double chord = Math.Sqrt(radiusY * radiusY - overflow * overflow);
                                double halfSweep = Math.Atan(remaining / chord) * 360d / Math.PI;
                                arcBounds = new RectangleF(endX - radiusX, endY - radiusY, radiusX * 2f, radiusY * 2f);
                                graphics.DrawArc(aql, arcBounds, (float)(270d - halfSweep), (float)(2d * halfSweep));
                            }
                            else
                            {
                                // The full upper half is drawn from 0 degrees with a negative
                                // sweep, so it passes through 270.
                                arcBounds = new RectangleF(endX - radiusX, endY - radiusY, radiusX * 2f, radiusY * 2f);
                                graphics.DrawArc(aql, arcBounds, 0f, -180f);
                            }
                        }
                    }
                    asq.Color = arc.LineStyle.Color;
                    // The label is measured with the aui font and drawn with the asq brush.
                    SizeF labelSize = graphics.MeasureString(labelText, aui);
                    Point labelPoint = default(Point);
                    if (levelY > gstate.ClientAreaTop)
                    {
                        if (levelY < gstate.ClientAreaTop + gstate.ClientAreaHeight)
                        {
                            if (endPoint.X > 0)
                            {
                                // The label starts at the end anchor's X, just above levelY. When
                                // it would run past ChartWidth, it is right-aligned to ChartWidth,
                                // but only while endPoint.X is less than the graph area's width.
                                // An end anchor at or left of X 0 puts it at 0, and labelPoint
                                // records the spot for the hover test.
                                if (endPoint.X + labelSize.Width < ChartWidth)
                                {
                                    graphics.DrawString(labelText, aui, asq, endPoint.X, levelY - labelSize.Height);
                                    labelPoint = new Point(endPoint.X, (int)(levelY - labelSize.Height));
                                }
                                else
                                {
                                    int labelX = endPoint.X;
                                    graphArea = gstate.GraphArea;
                                    if (labelX < graphArea.Width)
                                    {
                                        gstate = graphInstContainer[graphKey];
                                        graphics.DrawString(labelText, aui, asq, ChartWidth - labelSize.Width, levelY - labelSize.Height);
                                        labelPoint = new Point((int)(ChartWidth - labelSize.Width), (int)(levelY - labelSize.Height));
                                    }
                                }
                            }
                            else
                            {
                                graphics.DrawString(labelText, aui, asq, 0f, levelY - labelSize.Height);
                                labelPoint = new Point(0, (int)(levelY - labelSize.Height));
                            }
                        }
                    }
                    // The start time label is drawn only for the first level, 5 pixels left of the
                    // start anchor or right-aligned to ChartWidth. It overwrites labelSize and
                    // labelPoint, so the first level's hover test uses the time label's box.
                    if (levelIndex == 1)
                    {
                        if (arc.ShowTimeLabel)
                        {
                            if (levelY > gstate.ClientAreaTop)
                            {
                                if (levelY < gstate.ClientAreaTop + gstate.ClientAreaHeight)
                                {
                                    if (startPoint.X > 0)
                                    {
                                        labelSize = graphics.MeasureString(arc.StartTimeLabel, aui);
                                        if (startPoint.X + labelSize.Width < ChartWidth)
                                        {
                                            graphics.DrawString(arc.StartTimeLabel, aui, asq, startPoint.X - labelSize.Width - 5f, levelY - labelSize.Height);
                                            labelPoint = new Point((int)(startPoint.X - labelSize.Width), (int)levelY);
                                        }
                                        else
                                        {
                                            int labelX = startPoint.X;
                                            graphArea = gstate.GraphArea;
                                            if (labelX < graphArea.Width)
                                            {
                                                gstate = graphInstContainer[graphKey];
                                                graphics.DrawString(arc.StartTimeLabel, aui, asq, ChartWidth - labelSize.Width - 5f, levelY - labelSize.Height);
                                                labelPoint = new Point((int)(ChartWidth - labelSize.Width), (int)levelY);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        graphics.DrawString(arc.StartTimeLabel, aui, asq, 0f, levelY);
                                        labelPoint = new Point(0, (int)levelY);
                                    }
                                }
                            }
                        }
                    }
                    // When MouseMovePoint lies inside the last recorded label box, the tooltip
                    // lists all of the arc's alerts, not just this level's; if no label was
                    // placed, the box starts at (0,0). Without alerts, the tooltip text set
                    // through baj is cleared.
                    try
                    {
                        Rectangle labelBounds = new Rectangle(labelPoint.X, labelPoint.Y, (int)labelSize.Width, (int)labelSize.Height);
                        if (labelBounds.Contains(MouseMovePoint))
                        {
                            if (arc.Alerts != null && arc.Alerts.Count > 0)
                            {
                                StringBuilder alertText = new StringBuilder();
                                // Each alert becomes one line: name, condition and value, an
                                // optional suffix chosen by alert type and condition, then the
                                // rate.
                                foreach (AlertList alert in arc.Alerts)
                                {
                                    alertText.Append(Convert.ToString(alert.AlertName));
                                    alertText.Append(ResourceStrings.Get(33808));
                                    alertText.Append(Convert.ToString(alert.Condition)).Append(ResourceStrings.Get(1008)).Append(alert.Value);
                                    if (alert.AlertType == ResourceStrings.Get(18566))
                                    {
                                        alertText.Append(ResourceStrings.Get(83950));
                                    }
                                    else if (alert.AlertType == ResourceStrings.Get(18818))
                                    {
                                        if (Convert.ToString(alert.Condition).Contains(ResourceStrings.Get(83955)))
                                        {
                                            alertText.Append(ResourceStrings.Get(83982));
                                        }
                                    }
                                    // StringBuilder.Append returns the same builder, so rateText
                                    // and alertText are one object and the rate lands on the
                                    // alert's line.
                                    StringBuilder rateText = alertText.Append(ResourceStrings.Get(83991));
                                    float alertRate = alert.Rate;
                                    rateText.Append(alertRate.ToString());
                                    alertText.Append(Environment.NewLine);
                                }
                                // TrimEnd drops the trailing newline characters before the text is
                                // shown at the mouse position.
                                toolA.Show(alertText.ToString().TrimEnd(Environment.NewLine.ToCharArray()), this, MouseMovePoint);
                            }
                            else
                            {
                                baj.SetToolTip(this, string.Empty);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A tooltip failure is logged and the loop moves on to the next level.
                        Logger.Log(GeneralEvents.Reference, this, string.Concat(ResourceStrings.Get(84014), ex.Message, ResourceStrings.Get(1008), ex.StackTrace));
                    }
                }
                // Markers are drawn only when ShowAlertMarkers is true; null counts as off.
                try
                {
                    if (arc.Alerts != null)
                    {
                        bool? showMarkers = ChartSettings.Current.ShowAlertMarkers;
                        if (showMarkers == true)
                        {
                            foreach (AlertList alert in arc.Alerts.Where(IsAlertTriggered))
                            {
                                // The trigger time is formatted with a resource format and parsed
                                // as an int; a missing TriggeredAt gives default(DateTime), and a
                                // failed parse leaves triggerTime at 0.
                                int triggerTime = 0;
                                DateTime? triggeredAt = alert.TriggeredAt;
                                DateTime triggerDate = triggeredAt.GetValueOrDefault();
                                int.TryParse(triggerDate.ToString(ResourceStrings.Get(2105)), out triggerTime);
                                triggeredAt = alert.TriggeredAt;
                                triggerDate = triggeredAt.GetValueOrDefault();
                                string triggerKey = triggerDate.ToString(ResourceStrings.Get(84033));
                                float markerX;
                                // Tick-by-tick data passes a fixed resource key instead of the
                                // formatted trigger date.
                                if (GraphProperties.DataType == GraphDataType.TICKBYTICK)
                                {
                                    markerX = GetXCoordinate(triggerTime, ResourceStrings.Get(1008));
                                }
                                else
                                {
                                    markerX = GetXCoordinate(triggerTime, triggerKey);
                                }
                                // A missing TriggerRate is mapped as price 0.
                                decimal? triggerRate = alert.TriggerRate;
                                float markerY = GetYCoordinate((float)Convert.ToDouble(triggerRate.GetValueOrDefault()), graphKey);
                                char symbol = '☼';
                                string sign = symbol.ToString();
                                // The box is sized to the symbol as measured in HeadFont, placed
                                // at the trigger point, and the symbol is centered in it. The box
                                // is kept in rectTrigSymbol, which ends up holding the last
                                // marker, and on the alert's drawarea.
                                SizeF signSize = graphics.MeasureString(sign, HeadFont);
                                rectTrigSymbol = new Rectangle((int)markerX, (int)markerY, (int)signSize.Width, (int)signSize.Height);
                                graphics.DrawRectangle(aqx, rectTrigSymbol);
                                graphics.DrawString(sign, asd, asq, rectTrigSymbol.X + rectTrigSymbol.Width / 2 - (int)(signSize.Width / 2f), rectTrigSymbol.Y);
                                alert.drawarea = rectTrigSymbol;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Marker failures are logged without undoing the arcs already drawn, and
                    // IsNewLine is still cleared afterwards.
                    Logger.Log(GeneralEvents.Reference, this, string.Concat(ResourceStrings.Get(84050), ex.Message, ResourceStrings.Get(1008), ex.StackTrace));
                }
                // IsNewLine is cleared only when the method gets this far; early returns and
                // exceptions caught below leave it unchanged.
                arc.IsNewLine = false;
            }
            catch (Exception ex)
            {
                // Any other failure is logged with its message and stack trace instead of
                // propagating out of the drawing call.
                Logger.Log(GeneralEvents.Reference, this, string.Concat(ResourceStrings.Get(84067), ex.Message, ResourceStrings.Get(1008), ex.StackTrace));
            }
        }
    }
}
