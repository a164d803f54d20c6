/*
 * Draws a measure tool on the chart. Its start and end dates become bar indexes and horizontal
 * pixel positions, and its prices become vertical positions. From the bars under those positions
 * it builds two captions: the bar count with the elapsed time, and the price change with its
 * percent. It then picks a drawing branch from the tool's direction and from which of its two
 * points lie inside the designer's chart rectangle. Each branch draws a line, a translucent box
 * and price labels, cutting the shape at the plot edges with boundary points where a point lies
 * outside. The loaded price list, the designer registered under the tool's key, the shared tool
 * font and text brush, and the graph settings are read throughout. Any error is reported as a
 * warning, and every pen and brush made here is disposed however the draw ends.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Tools;
#endregion

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// Draws the main graph container.
    /// </summary>
    public partial class GraphContainer : System.Windows.Forms.UserControl
    {
        #region Private Methods
        /// <summary>
        /// Only tools that are MeasureTool instances are drawn; any other ITool returns at once.
        /// Every early return sits inside the try, so the finally block disposes the pens and
        /// brushes made so far on each exit. Any exception, such as an index outside the price list
        /// or a date text that fails to parse, ends the draw and is passed on as a warning instead
        /// of reaching the paint caller.
        /// </summary>
        private void DrawTool(Graphics g, ITool hTool)
        {
            // The four GDI objects start as null so the finally block can tell which of them were
            // created before an early return or an exception.
            SolidBrush brush = null;
            SolidBrush foreBrush = null;
            Pen foreLinePen = null;
            Pen p = null;
            try
            {
                // draw the box with borders
                p = new Pen(GraphColor.GraphLineColor(), 1f);
                // foreBrush is given the tool colour with its transparency before any fill below,
                // so this first colour only holds until then.
                foreBrush = new SolidBrush(GraphColor.ToolFontColor());
                // foreLinePen is the pen that every tool line below is drawn with; the tool's
                // colour, dash style and width are copied onto it next.
                foreLinePen = new Pen(GraphColor.ToolFontColor());

                // Converting the ITool object to a MeasureTool object
                var measureTool = hTool as MeasureTool;
                if (measureTool == null) return;

                // Setting the line pen to the border settings of the measure tool
                foreLinePen.Color = measureTool.Color;
                GraphColor.CheckColor(foreLinePen.Color);
                foreLinePen.DashStyle = measureTool.BStyle;
                foreLinePen.Width = measureTool.BWidth;

                // The key selects the designer entry in graphInstContainer. A key that is empty
                // after trimming ends the draw before any dates are resolved.
                string strTag = GetToolKey(measureTool);
                if (strTag.Trim().Length == 0) return;

                // Both end dates are needed before the tool can be placed.
                if (measureTool.StartDate == null || measureTool.EndDate == null)
                    SetToolDates(measureTool, ToolType.Measure);

                // The designer under this key is read further down with the indexer
                // graphInstContainer[strTag] and no existence check, so a tool not yet registered
                // is added here first.
                if (!graphInstContainer.ContainsKey(strTag))
                    AddToolToContainer(measureTool, ToolType.Measure);

                toolBrush.Color = measureTool.Color;

                // x1 and y1 both hold horizontal pixel positions, x1 for the start point and y1
                // for the end point; the vertical positions are startY and endY, computed later
                // from the prices.
                float x1 = 0;
                float y1 = 0;
                // yTo and yFrom hold the bar indexes of the start and end dates; only the offset
                // tool branch below uses them.
                int yTo = 0;
                int yFrom = 0;

                // Converting the dates of the measure tool to bar indexes.
                if (GraphSettings.DataType != GraphDataType.RawDataWithoutTimes)
                {
                    yTo = GetBarIndex(measureTool.StartDate.Value, measureTool.StartTime);
                    yFrom = GetBarIndex(measureTool.EndDate.Value, measureTool.EndTime);
                }
                else
                {
                    yTo = GetBarIndex(measureTool.StartDate.Value, "");
                    yFrom = GetBarIndex(measureTool.EndDate.Value, "");
                }

                // The offset tool places its points by bar offsets counted from the date bars, not
                // by date. endBarOffset is the number of bars after the start date minus one, and
                // it serves as the limit. Example: with 10 bars after the start date the limit is
                // 9. A StartOffset of 4 puts the start at yTo + 4 and the end at yFrom +
                // EndOffset. A StartOffset of 12 pulls both points to yTo + 9 and yFrom + 9.
                if (strTag == Strings.OffsetToolKey)
                {
                    int endBarOffset = GetBarsAfterDate(measureTool.StartDate.GetValueOrDefault());
                    endBarOffset--;

                    // Only StartOffset is compared with the limit. When it passes, EndOffset is
                    // applied as stored; when it fails, both points use the limit.
                    if (measureTool.StartOffset <= endBarOffset)
                    {
                        x1 = GetXFromBarIndex(yTo + measureTool.StartOffset);
                        y1 = GetXFromBarIndex(yFrom + measureTool.EndOffset);
                    }
                    else
                    {
                        x1 = GetXFromBarIndex(yTo + endBarOffset);
                        y1 = GetXFromBarIndex(yFrom + endBarOffset);
                    }
                }
                else if (GraphSettings.DataType != GraphDataType.RawDataWithoutTimes)
                {
                    x1 = GetXCoordinate(measureTool.StartDate.Value, measureTool.StartTime);
                    y1 = GetXCoordinate(measureTool.EndDate.Value, measureTool.EndTime);
                }
                else
                {
                    x1 = GetXCoordinate(measureTool.StartDate.Value, "");
                    y1 = GetXCoordinate(measureTool.EndDate.Value, "");
                }

                // A result of -99999 from either position lookup stops the draw before the bar
                // indexes, captions or shapes are touched.
                if (x1 == -99999 || y1 == -99999) return;

                // Startindex and Endindex are read back from the pixel positions rather than from
                // the dates, so for the offset tool they include the offsets. Both are written
                // onto the tool, and they pick the bars whose dates and times fill the captions
                // and price labels below.
                measureTool.Startindex = GetBarIndexFromX((int)x1, false);
                measureTool.Endindex = GetBarIndexFromX((int)y1, false);

                // Leaving out a tool that lies outside the loaded data.
                if (lstPriceDataFut.Count > 0)
                {
                    // The tool is skipped when its start date is earlier than the first loaded bar
                    // or its end date is later than the last one. With an empty list this check is
                    // passed over and drawing goes on.
                    if (lstPriceDataFut[0].Date > measureTool.StartDate.GetValueOrDefault()
                        || lstPriceDataFut[lstPriceDataFut.Count - 1].Date < measureTool.EndDate.GetValueOrDefault())
                    {
                        return;
                    }
                }

                // The vertical positions come from the prices with the tool key passed along, and
                // they are truncated to int for the Point based drawing below.
                int startY = (int)GetYCoordinate(measureTool.StartPrice, strTag);
                int endY = (int)GetYCoordinate(measureTool.EndPrice, strTag);

                p.Width = measureTool.BWidth;
                p.DashStyle = measureTool.BStyle;

                // In line mode both pens are restyled from the tool. The line is drawn here only
                // while the chart is being moved or dragged, or during a select with a mouse
                // button held and the two points on different bars.
                if (measureTool.DrawMode == MeasureTool.LineMode)
                {
                    p.Color = measureTool.Color;
                    p.Width = measureTool.BWidth;
                    p.DashStyle = measureTool.BStyle;
                    foreLinePen.Color = measureTool.Color;
                    foreLinePen.DashStyle = measureTool.BStyle;
                    foreLinePen.Width = measureTool.BWidth;

                    // For the Dash style both pens get an explicit pattern of 4 units drawn and 4
                    // units blank; GDI+ scales these units by the pen width.
                    if (measureTool.BStyle == DashStyle.Dash)
                    {
                        p.DashPattern = new float[] { 4f, 4f };
                        foreLinePen.DashPattern = new float[] { 4f, 4f };
                    }

                    if (GraphStatus.CurrentIndicator == IndicatorType.Move || GraphStatus.CurrentIndicator == IndicatorType.Drag ||
                        (GraphStatus.CurrentIndicator == IndicatorType.Select && Control.MouseButtons != MouseButtons.None &&
                         measureTool.Startindex != measureTool.Endindex))
                    {
                        g.DrawLine(foreLinePen, x1, startY, y1, endY);
                    }
                }

                p.Color = measureTool.Color;

                // This lookup relies on the entry that was added above when the key was missing.
                GraphDesigner graphDesigner = graphInstContainer[strTag];
                string strMeasureToolMessage = string.Empty;
                brush = new SolidBrush(measureTool.Color);

                // Number of bars between the two points.
                int barCount = measureTool.Endindex - measureTool.Startindex;
                // barCount is negative when the end bar lies left of the start bar. The time text
                // is appended after the count and its suffix. Example: Startindex 20 and Endindex
                // 35 give 15 followed by BarCountSuffix.
                string strAngleToolTime = barCount.ToString() + Strings.BarCountSuffix;
                string strMeasureToolInTimed;
                string strMeasureToolOutTimed;

                // For Standard and TradingDays data, each endpoint is rebuilt as text from its
                // bar's date and time and parsed back with Convert.ToDateTime, which reads the
                // text with the current culture. Only the days, hours and minutes of the
                // difference are shown, and the days part appears only when it is non-zero.
                // Example: 1 day 3 hours 15 minutes appends 1d, 3 with HoursSuffix and 15 with
                // MinutesSuffix after MuSpace. A difference of 2 hours 5 minutes appends only 2
                // and 5 with their suffixes.
                if (GraphSettings.DataType == GraphDataType.Standard || GraphSettings.DataType == GraphDataType.TradingDays)
                {
                    strMeasureToolInTimed = lstPriceDataFut[measureTool.Startindex].Date.ToString(Strings.DateNumberFormat) +
                                            Space.S + lstPriceDataFut[measureTool.Startindex].Time;
                    strMeasureToolOutTimed = lstPriceDataFut[measureTool.Endindex].Date.ToString(Strings.DateNumberFormat) +
                                             Space.S + lstPriceDataFut[measureTool.Endindex].Time;

                    DateTime endDateTime = Convert.ToDateTime(strMeasureToolOutTimed);
                    TimeSpan tSpan = endDateTime.Subtract(Convert.ToDateTime(strMeasureToolInTimed));

                    if (tSpan.Days == 0)
                        strAngleToolTime = strAngleToolTime + Space.MuSpace + tSpan.Hours + Strings.HoursSuffix +
                                           tSpan.Minutes + Strings.MinutesSuffix;
                    else
                        strAngleToolTime = strAngleToolTime + Space.MuSpace + tSpan.Days + "d" + tSpan.Hours +
                                           Strings.HoursSuffix + tSpan.Minutes + Strings.MinutesSuffix;
                }
                else
                {
                    // Other data types use only the bar dates. The plain TimeSpan feeds the
                    // days-only fallback of the Months case. Every other unit comes from the
                    // years, months and days that MoreFunctions.GetTimeSpan returns when given the
                    // end date first and the start date second.
                    strMeasureToolInTimed = lstPriceDataFut[measureTool.Startindex].Date.ToString(Strings.DateFormat);
                    strMeasureToolOutTimed = lstPriceDataFut[measureTool.Endindex].Date.ToString(Strings.DateFormat);

                    DateTime endDateTime = Convert.ToDateTime(strMeasureToolOutTimed);
                    TimeSpan tSpan = endDateTime.Subtract(Convert.ToDateTime(strMeasureToolInTimed));
                    DateTimeSpan timeSpan = MoreFunctions.GetTimeSpan(Convert.ToDateTime(strMeasureToolOutTimed),
                        Convert.ToDateTime(strMeasureToolInTimed));
                    // Period types are matched with ==, an exact case-sensitive comparison. A
                    // value that matches none of the four cases leaves the caption as the bar
                    // count alone.
                    string periodType = GraphSettings.PeriodType;

                    // The period type decides in which units the span is shown.
                    if (periodType == "Weeks")
                    {
                        // Weeks shows whole years when there are any, otherwise whole months. A
                        // span with zero years and zero months adds nothing after the bar count.
                        if (timeSpan.Years > 0)
                            strAngleToolTime = strAngleToolTime + Space.MuSpace + timeSpan.Years + Strings.YearsSuffix;
                        else if (timeSpan.Months > 0)
                            strAngleToolTime = strAngleToolTime + Space.MuSpace + timeSpan.Months + Strings.MonthsSuffix;
                    }
                    else if (periodType == Strings.LongPeriodType1 || periodType == Strings.LongPeriodType2 ||
                             periodType == Strings.LongPeriodType3)
                    {
                        // The long period types show years plus months, otherwise months,
                        // otherwise whole weeks from Days divided by 7, so a span under a week
                        // shows 0w. Example: 1 year and 4 months gives 1, YearsSeparator, 4 and
                        // MonthsSuffix.
                        if (timeSpan.Years > 0)
                            strAngleToolTime = strAngleToolTime + Space.MuSpace + timeSpan.Years + Strings.YearsSeparator +
                                               timeSpan.Months + Strings.MonthsSuffix;
                        else if (timeSpan.Months > 0)
                            strAngleToolTime = strAngleToolTime + Space.MuSpace + timeSpan.Months + Strings.MonthsSuffix;
                        else
                            strAngleToolTime = strAngleToolTime + Space.MuSpace + (timeSpan.Days / 7) + "w";
                    }
                    else if (periodType == "Months")
                    {
                        // Months mode folds years into months and adds whole weeks from the
                        // remaining days. Example: 1 year, 2 months and 10 days gives iMonths 12,
                        // so 14 with MonthsSeparator and then 1w. A span of 0 years, 0 months and
                        // 5 days has no whole week, so it falls through to the plain TimeSpan day
                        // count with DaysSuffix.
                        int DaysByWeek = timeSpan.Days / 7;

                        if (timeSpan.Years > 0)
                        {
                            int iMonths = timeSpan.Years * 12;

                            if (DaysByWeek > 0)
                                strAngleToolTime = strAngleToolTime + Space.MuSpace + (iMonths + timeSpan.Months) +
                                                   Strings.MonthsSeparator + DaysByWeek + "w";
                            else
                                strAngleToolTime = strAngleToolTime + Space.MuSpace + (iMonths + timeSpan.Months) +
                                                   Strings.MonthsSuffix;
                        }
                        else if (timeSpan.Months > 0)
                        {
                            if (DaysByWeek > 0)
                                strAngleToolTime = strAngleToolTime + Space.MuSpace + timeSpan.Months +
                                                   Strings.MonthsSeparator + DaysByWeek + "w";
                            else
                                strAngleToolTime = strAngleToolTime + Space.MuSpace + timeSpan.Months + Strings.MonthsSuffix;
                        }
                        else if (DaysByWeek > 0)
                        {
                            strAngleToolTime = strAngleToolTime + Space.MuSpace + DaysByWeek + "w";
                        }
                        else
                        {
                            strAngleToolTime = strAngleToolTime + Space.MuSpace + tSpan.Days + Strings.DaysSuffix;
                        }
                    }
                    else if (periodType == "3Months")
                    {
                        // 3Months builds a compact text between MuSpace and MuSpaceEnd. It holds
                        // the folded months with MonthsShortSuffix, then whole weeks, then
                        // leftover days, and any part that is zero is left out. Example: 0 years,
                        // 2 months and 10 days gives 2 with MonthsShortSuffix, then 1w, then 3d.
                        int iDaysByWeek = timeSpan.Days / 7;
                        int iWeekLessDays = timeSpan.Days % 7;
                        StringBuilder sbtrDaysByWeek = new StringBuilder();

                        sbtrDaysByWeek.Append(Space.MuSpace);

                        if (timeSpan.Years > 0)
                        {
                            int iMonths = timeSpan.Years * 12;
                            sbtrDaysByWeek.Append((iMonths + timeSpan.Months) + Strings.MonthsShortSuffix);
                        }
                        else if (timeSpan.Months > 0)
                        {
                            sbtrDaysByWeek.Append(timeSpan.Months + Strings.MonthsShortSuffix);
                        }

                        // Week
                        if (iDaysByWeek > 0)
                            sbtrDaysByWeek.Append(iDaysByWeek + "w");

                        // Week Less Days
                        if (iWeekLessDays > 0)
                            sbtrDaysByWeek.Append(iWeekLessDays + "d");

                        // Closing
                        sbtrDaysByWeek.Append(Space.MuSpaceEnd);

                        strAngleToolTime = strAngleToolTime + sbtrDaysByWeek.ToString();
                    }
                }

                // Calculating the difference between the end and the start price of the measure tool.
                float diffY = measureTool.EndPrice - measureTool.StartPrice;
                // The percent is measured against the start price. Example: start 50 and end 55
                // give diffY 5 and difYPercent 10, while an end of 45 gives -5 and -10. A start
                // price of zero does not throw in float division; it yields an infinite or NaN
                // percent instead.
                float difYPercent = diffY / measureTool.StartPrice * 100;

                // used to  display the MeasureTool length.
                strMeasureToolMessage = diffY.ToString(Strings.DefaultNumberFormatNumeric);
                strMeasureToolMessage = strMeasureToolMessage + Space.MuSpace +
                                        difYPercent.ToString(Strings.DefaultNumberFormatNumeric) + "%";

                SizeF textSize;
                // Both captions are drawn only when the end point lies left of the designer's
                // right edge. They are right-aligned to end at the end point's x, with the time
                // caption just above the end point and the price caption stacked above it. Each
                // caption is drawn only when its top stays above the chart rectangle's bottom.
                if (y1 < graphDesigner.Right)
                {
                    textSize = g.MeasureString(strAngleToolTime, toolFont);
                    // textHeight keeps the time caption's height because textSize is reused for
                    // the price caption, which is raised by that height.
                    float textHeight = textSize.Height;

                    if (endY - textSize.Height < graphDesigner.ChartRectangle.Bottom)
                        g.DrawString(strAngleToolTime, toolFont, toolTextBrush,
                            new Point((int)(y1 - textSize.Width), (int)(endY - textSize.Height)));

                    textSize = g.MeasureString(strMeasureToolMessage, toolFont);

                    if (endY - textHeight - textSize.Height < graphDesigner.ChartRectangle.Bottom)
                        g.DrawString(strMeasureToolMessage, toolFont, toolTextBrush,
                            new Point((int)(y1 - textSize.Width), (int)(endY - textHeight - textSize.Height)));
                }

                // The value GetSlope returns for the two endpoints is passed to every
                // GetBoundaryPoint call below.
                float slope = GetSlope(x1, y1, startY, endY);
                // Both edges stay PointF.Empty unless a branch below computes a boundary point for
                // them.
                PointF startEdge = PointF.Empty;
                PointF endEdge = PointF.Empty;

                // The box is filled with the tool color and its transparency.
                decimal alpha = Convert.ToDecimal(Math.Round(measureTool.Transparency * 2.55));
                foreBrush.Color = Color.FromArgb(Convert.ToInt32(alpha), measureTool.Color);

                // The tool's own label is drawn only when the start point is in the chart
                // rectangle. It is right-aligned to the start x and sits just above the start
                // point.
                if (measureTool.ShowLabel)
                {
                    if (graphDesigner.ChartRectangle.Contains(new Point((int)x1, startY)))
                    {
                        textSize = g.MeasureString(measureTool.Label, toolFont);

                        if (endY - textSize.Height < graphDesigner.ChartRectangle.Bottom)
                            g.DrawString(measureTool.Label, toolFont, toolTextBrush,
                                new Point((int)(x1 - textSize.Width), (int)(startY - textSize.Height)));
                    }
                }

                // These two flags, together with the left-right order of x1 and y1 and the up-down
                // order of startY and endY, pick exactly one drawing branch below. Screen y grows
                // downward, so a larger y is lower on the chart.
                bool startInChart = graphDesigner.ChartRectangle.Contains(new Point((int)x1, startY));
                bool endInChart = graphDesigner.ChartRectangle.Contains(new Point((int)y1, endY));

                // The start lies left of the end. In the inner branch that follows, startY > endY
                // means the end is higher on the screen than the start.
                if (x1 < y1)
                {
                    if (startY > endY)
                    {
                        // With both points in the chart, the whole line, both price labels and the
                        // box spanning the two points are drawn. The box's top-left corner is (x1,
                        // endY) because the end is the upper point here.
                        if (startInChart && endInChart)
                        {
                            g.DrawLine(foreLinePen, new Point((int)x1, startY), new Point((int)y1, endY));
                            DrawPriceLabels(g, graphDesigner, measureTool, x1, startY, y1, endY);
                            g.FillRectangle(foreBrush, x1, endY, y1 - x1, startY - endY);
                            return;
                        }

                        // With neither point in the chart, the tool is skipped when both x
                        // positions are on the same outer side, or when both y positions are below
                        // TopOffset + LowerBound or both above TopOffset. Otherwise the line and
                        // the box are drawn between the boundary points.
                        if (!startInChart && !endInChart)
                        {
                            if (x1 < graphDesigner.ClientAreaLeft && y1 < graphDesigner.ClientAreaLeft ||
                                x1 > graphDesigner.Right && y1 > graphDesigner.Right)
                                return;

                            if (startY > graphDesigner.TopOffset + graphDesigner.LowerBound &&
                                endY > graphDesigner.TopOffset + graphDesigner.LowerBound ||
                                startY < graphDesigner.TopOffset && endY < graphDesigner.TopOffset)
                                return;

                            if (startY > graphDesigner.LowerBound)
                                startEdge = GetBoundaryPoint(graphDesigner, new PointF(x1, startY), new PointF(y1, endY), slope, false, true);

                            if (endY < graphDesigner.UpperBound)
                                endEdge = GetBoundaryPoint(graphDesigner, new PointF(x1, startY), new PointF(y1, endY), slope, true, false);

                            g.DrawLine(foreLinePen, startEdge, endEdge);
                            g.FillRectangle(foreBrush, startEdge.X, endEdge.Y, endEdge.X - startEdge.X, startEdge.Y - endEdge.Y);
                            return;
                        }

                        // Only the start is in the chart. The end is cut to a boundary point when
                        // it lies above UpperBound or past Right. The box is then clamped at
                        // UpperBound in the first case or at Right in the second, and only the
                        // start's price label is drawn, clipped to the chart.
                        if (startInChart)
                        {
                            if (endY < graphDesigner.UpperBound || y1 > graphDesigner.Right)
                                endEdge = GetBoundaryPoint(graphDesigner, new PointF(x1, startY), new PointF(y1, endY), slope, true, false);

                            g.DrawLine(foreLinePen, new Point((int)x1, startY), endEdge);

                            if (endY < graphDesigner.UpperBound)
                                g.FillRectangle(foreBrush, x1, graphDesigner.UpperBound, y1 - x1, startY - graphDesigner.UpperBound);
                            else if (y1 > graphDesigner.Right)
                                g.FillRectangle(foreBrush, x1, endY, graphDesigner.Right - x1, startY - endY);

                            DrawToolLabel(g, graphDesigner, GetPriceLabel(measureTool.StartPrice, strMeasureToolInTimed),
                                x1, startY + 2, true);
                        }
                        else if (endInChart)
                        {
                            // Only the end is in the chart. The start is cut to a boundary point,
                            // computed from the end toward the start, when it lies below TopOffset
                            // + LowerBound or left of ClientAreaLeft; otherwise the start pixel
                            // itself is used. The box is clamped at LowerBound and, where needed,
                            // at ClientAreaLeft, and only the end label is drawn.
                            if (startY > graphDesigner.TopOffset + graphDesigner.LowerBound || x1 < graphDesigner.ClientAreaLeft)
                                startEdge = GetBoundaryPoint(graphDesigner, new PointF(y1, endY), new PointF(x1, startY), slope, false, false);
                            else
                                startEdge = new PointF(x1, startY);

                            g.DrawLine(foreLinePen, startEdge, new PointF(y1, endY));

                            if (startY > graphDesigner.TopOffset + graphDesigner.LowerBound)
                            {
                                if (x1 < graphDesigner.ClientAreaLeft)
                                    g.FillRectangle(foreBrush, graphDesigner.ClientAreaLeft, endY, y1 - graphDesigner.ClientAreaLeft, graphDesigner.LowerBound - endY);
                                else
                                    g.FillRectangle(foreBrush, x1, endY, y1 - x1, graphDesigner.LowerBound - endY);
                            }
                            else
                            {
                                g.FillRectangle(foreBrush, startEdge.X, endY, y1 - startEdge.X, startY - endY);
                            }

                            // The end label sits 2 pixels right of the end point and is clipped to
                            // the chart.
                            DrawToolLabel(g, graphDesigner, GetPriceLabel(measureTool.EndPrice, strMeasureToolOutTimed),
                                y1 + 2f, endY, true);
                        }
                    }
                    else
                    {
                        // Here the start lies left of the end, and the end is level with it or
                        // lower on the screen. The box's top-left corner is therefore the start
                        // point, and Math.Abs keeps its width and height non-negative.
                        if (startInChart && endInChart)
                        {
                            g.DrawLine(foreLinePen, new Point((int)x1, startY), new Point((int)y1, endY));
                            DrawPriceLabels(g, graphDesigner, measureTool, x1, startY, y1, endY);
                            g.FillRectangle(foreBrush, x1, startY, Math.Abs(y1 - x1), Math.Abs(startY - endY));
                            return;
                        }

                        // With neither point in the chart, cutting and drawing are left to
                        // DrawToolOutsideChart.
                        if (!startInChart && !endInChart)
                        {
                            DrawToolOutsideChart(g, graphDesigner, foreLinePen, foreBrush, x1, startY, y1, endY, slope);
                            return;
                        }

                        // Only the start is in the chart. The end is cut when it lies below
                        // LowerBound or past Right. The box height is limited at LowerBound and
                        // its width at Right wherever the end lies beyond them, and only the start
                        // label is drawn.
                        if (startInChart)
                        {
                            if (endY > graphDesigner.LowerBound || y1 > graphDesigner.Right)
                                endEdge = GetBoundaryPoint(graphDesigner, new PointF(x1, startY), new PointF(y1, endY), slope, true, false);

                            g.DrawLine(foreLinePen, new Point((int)x1, startY), endEdge);

                            if (endY > graphDesigner.LowerBound)
                            {
                                if (y1 > graphDesigner.Right)
                                    g.FillRectangle(foreBrush, x1, startY, Math.Abs(graphDesigner.Right - x1), Math.Abs(graphDesigner.LowerBound - startY));
                                else
                                    g.FillRectangle(foreBrush, x1, startY, Math.Abs(y1 - x1), Math.Abs(graphDesigner.LowerBound - startY));
                            }
                            else
                            {
                                g.FillRectangle(foreBrush, x1, startY, Math.Abs(graphDesigner.Right - x1), Math.Abs(endY - startY));
                            }

                            DrawToolLabel(g, graphDesigner, GetPriceLabel(measureTool.StartPrice, strMeasureToolInTimed),
                                x1, startY + 2, true);
                        }
                        else if (endInChart)
                        {
                            // Only the end is in the chart. The start is cut to a boundary point
                            // when startY is greater than UpperBound. When the start is above
                            // UpperBound the box top is held there; otherwise the box begins at
                            // ClientAreaLeft.
                            if (startY > graphDesigner.UpperBound)
                                startEdge = GetBoundaryPoint(graphDesigner, new PointF(x1, startY), new PointF(y1, endY), slope, false, true);

                            g.DrawLine(foreLinePen, startEdge, new PointF(y1, endY));

                            if (startY < graphDesigner.UpperBound)
                            {
                                if (x1 < graphDesigner.ClientAreaLeft)
                                    g.FillRectangle(foreBrush, graphDesigner.ClientAreaLeft, graphDesigner.UpperBound,
                                        Math.Abs(graphDesigner.ClientAreaLeft - y1), Math.Abs(endY - graphDesigner.UpperBound));
                                else
                                    g.FillRectangle(foreBrush, x1, graphDesigner.UpperBound,
                                        Math.Abs(x1 - y1), Math.Abs(endY - graphDesigner.UpperBound));
                            }
                            else
                            {
                                g.FillRectangle(foreBrush, graphDesigner.ClientAreaLeft, startY, Math.Abs(graphDesigner.ClientAreaLeft - y1), Math.Abs(endY - startY));
                            }

                            DrawToolLabel(g, graphDesigner, GetPriceLabel(measureTool.EndPrice, strMeasureToolOutTimed),
                                y1 + 2f, endY, true);
                        }
                    }
                }
                else if (endY < startY)
                {
                    // From here the end is at or left of the start. With the end higher on the
                    // screen, the box's top-left corner is (y1, endY) and its width runs back to
                    // x1.
                    if (startInChart && endInChart)
                    {
                        g.DrawLine(foreLinePen, new Point((int)x1, startY), new Point((int)y1, endY));
                        DrawPriceLabels(g, graphDesigner, measureTool, x1, startY, y1, endY);
                        g.FillRectangle(foreBrush, y1, endY, x1 - y1, startY - endY);
                        return;
                    }

                    // With neither point in the chart, both edges are computed from the end toward
                    // the start. The tool is skipped when both x positions are on the same outer
                    // side. The line is drawn only when IsInside accepts both edges, and the fill
                    // that follows depends on which sides the end and the start fall past.
                    if (!startInChart && !endInChart)
                    {
                        if (startY > graphDesigner.LowerBound || x1 > graphDesigner.Right)
                            startEdge = GetBoundaryPoint(graphDesigner, new PointF(y1, endY), new PointF(x1, startY), slope, true, false);

                        if (endY < graphDesigner.UpperBound || y1 < graphDesigner.ClientAreaLeft)
                            endEdge = GetBoundaryPoint(graphDesigner, new PointF(y1, endY), new PointF(x1, startY), slope, false, true);

                        if (x1 < graphDesigner.ClientAreaLeft && y1 < graphDesigner.ClientAreaLeft ||
                            x1 > graphDesigner.Right && y1 > graphDesigner.Right)
                            return;

                        // The line is drawn only when both cut ends lie within the plot, from its left
                        // and upper bounds to its right and lower bounds.
                        Rectangle bounds = new Rectangle((int)graphDesigner.ClientAreaLeft, (int)graphDesigner.UpperBound,
                            (int)(graphDesigner.Right - graphDesigner.ClientAreaLeft), (int)(graphDesigner.LowerBound - graphDesigner.UpperBound));

                        if (IsInside(bounds, startEdge.X, startEdge.Y) && IsInside(bounds, endEdge.X, endEdge.Y))
                            g.DrawLine(foreLinePen, startEdge, endEdge);

                        // When the end is left of ClientAreaLeft and above LowerBound, the box is
                        // clipped at ClientAreaLeft. With the start also past Right, the box spans
                        // the full plot width. It then reaches down to startY when the start lies
                        // between UpperBound and LowerBound, and to LowerBound otherwise.
                        if (y1 < graphDesigner.ClientAreaLeft && endY < graphDesigner.LowerBound)
                        {
                            if (x1 > graphDesigner.Right)
                            {
                                if (endY > graphDesigner.UpperBound)
                                {
                                    if (startY > graphDesigner.UpperBound && startY < graphDesigner.LowerBound)
                                    {
                                        g.FillRectangle(foreBrush, (int)graphDesigner.ClientAreaLeft, endY, (int)(graphDesigner.Right - graphDesigner.ClientAreaLeft),
                                            Math.Abs(startY - endY));
                                        return;
                                    }

                                    g.FillRectangle(foreBrush, (int)graphDesigner.ClientAreaLeft, endY, (int)(graphDesigner.Right - graphDesigner.ClientAreaLeft),
                                        Math.Abs(graphDesigner.LowerBound - endY));
                                    return;
                                }

                                g.FillRectangle(foreBrush, graphDesigner.ClientAreaLeft, graphDesigner.UpperBound, y1 - graphDesigner.ClientAreaLeft, startY - endY);
                                return;
                            }

                            // When the start is not past Right, the box runs from ClientAreaLeft
                            // to x1, and its height is limited at LowerBound when the start lies
                            // below it.
                            if (startY > graphDesigner.LowerBound)
                            {
                                g.FillRectangle(foreBrush, graphDesigner.ClientAreaLeft, endY, Math.Abs(x1 - graphDesigner.ClientAreaLeft),
                                    Math.Abs(graphDesigner.LowerBound - endY));
                                return;
                            }

                            g.FillRectangle(foreBrush, (int)graphDesigner.ClientAreaLeft, endY, Math.Abs(x1 - graphDesigner.ClientAreaLeft),
                                Math.Abs(startY - graphDesigner.UpperBound));
                            return;
                        }

                        // Past this point a fill is drawn only when the end is left of
                        // ClientAreaLeft and the start is below LowerBound; every other placement
                        // returns with just the line.
                        if (!(y1 < graphDesigner.ClientAreaLeft) || !(startY > graphDesigner.LowerBound))
                            return;

                        if (x1 > graphDesigner.Right)
                        {
                            g.FillRectangle(foreBrush, (int)graphDesigner.ClientAreaLeft, endY, (int)(graphDesigner.Right - graphDesigner.ClientAreaLeft),
                                Math.Abs(graphDesigner.LowerBound - endY));
                            return;
                        }

                        g.FillRectangle(foreBrush, (int)y1, (int)graphDesigner.UpperBound, Math.Abs(x1 - startY), graphDesigner.LowerBound);
                        return;
                    }

                    // Only the start is in the chart. The end is cut, from the end toward the
                    // start, when it lies above UpperBound or left of ClientAreaLeft. The box top
                    // is clamped at UpperBound and its left side at ClientAreaLeft as needed, and
                    // the start label is drawn without chart clipping.
                    if (startInChart)
                    {
                        if (endY < graphDesigner.UpperBound || y1 < graphDesigner.ClientAreaLeft)
                            endEdge = GetBoundaryPoint(graphDesigner, new PointF(y1, endY), new PointF(x1, startY), slope, false, true);

                        g.DrawLine(foreLinePen, new Point((int)x1, startY), endEdge);

                        if (endY < graphDesigner.UpperBound)
                        {
                            if (y1 < graphDesigner.ClientAreaLeft)
                                g.FillRectangle(foreBrush, graphDesigner.ClientAreaLeft, graphDesigner.UpperBound,
                                    Math.Abs(graphDesigner.ClientAreaLeft - x1), startY - graphDesigner.UpperBound);
                            else
                                g.FillRectangle(foreBrush, y1, graphDesigner.UpperBound, Math.Abs(y1 - x1), startY - graphDesigner.UpperBound);
                        }
                        else if (x1 > graphDesigner.Right)
                        {
                            g.FillRectangle(foreBrush, x1, endY, graphDesigner.Right - x1, startY - endY);
                        }
                        else
                        {
                            g.FillRectangle(foreBrush, graphDesigner.ClientAreaLeft, endY, x1 - graphDesigner.ClientAreaLeft, startY - endY);
                        }

                        DrawToolLabel(g, graphDesigner, GetPriceLabel(measureTool.StartPrice, strMeasureToolInTimed),
                            x1, startY + 2, false);
                    }
                    else if (endInChart)
                    {
                        // Only the end is in the chart. The start is cut when it lies below
                        // LowerBound or past Right. The box starts at the end point, its height is
                        // clamped at LowerBound, and the end label is drawn without chart
                        // clipping.
                        if (startY > graphDesigner.LowerBound || x1 > graphDesigner.Right)
                            startEdge = GetBoundaryPoint(graphDesigner, new PointF(y1, endY), new PointF(x1, startY), slope, true, false);

                        g.DrawLine(foreLinePen, startEdge, new PointF(y1, endY));

                        if (startY > graphDesigner.LowerBound)
                        {
                            if (x1 > graphDesigner.Right)
                                g.FillRectangle(foreBrush, y1, endY, Math.Abs(y1 - graphDesigner.Right), graphDesigner.LowerBound - endY);
                            else
                                g.FillRectangle(foreBrush, y1, endY, Math.Abs(y1 - x1), graphDesigner.LowerBound - endY);
                        }
                        else
                        {
                            g.FillRectangle(foreBrush, y1, endY, startEdge.X - y1, startY - endY);
                        }

                        DrawToolLabel(g, graphDesigner, GetPriceLabel(measureTool.EndPrice, strMeasureToolOutTimed),
                            y1 + 2f, endY, false);
                    }
                }
                else
                {
                    // In this last case the end is at or left of the start and level with it or
                    // lower on the screen. When both points are inside, the box is drawn from (y1,
                    // startY).
                    if (startInChart && endInChart)
                    {
                        g.DrawLine(foreLinePen, new Point((int)x1, startY), new Point((int)y1, endY));
                        DrawPriceLabels(g, graphDesigner, measureTool, x1, startY, y1, endY);
                        g.FillRectangle(foreBrush, y1, startY, Math.Abs(y1 - x1), Math.Abs(startY - endY));
                        return;
                    }

                    if (!startInChart && !endInChart)
                    {
                        DrawToolOutsideChart(g, graphDesigner, foreLinePen, foreBrush, x1, startY, y1, endY, slope);
                        return;
                    }

                    // Only the start is in the chart. The end is cut when it lies below LowerBound
                    // or past Right, the box height is held at LowerBound where needed, and the
                    // start label is clipped to the chart.
                    if (startInChart)
                    {
                        if (endY > graphDesigner.LowerBound || y1 > graphDesigner.Right)
                            endEdge = GetBoundaryPoint(graphDesigner, new PointF(x1, startY), new PointF(y1, endY), slope, true, false);

                        g.DrawLine(foreLinePen, new Point((int)x1, startY), endEdge);

                        if (endY > graphDesigner.LowerBound)
                        {
                            if (y1 > graphDesigner.Right)
                                g.FillRectangle(foreBrush, y1, startY, Math.Abs(graphDesigner.Right - x1), Math.Abs(graphDesigner.LowerBound - startY));
                            else
                                g.FillRectangle(foreBrush, y1, startY, Math.Abs(y1 - x1), Math.Abs(graphDesigner.LowerBound - startY));
                        }
                        else
                        {
                            g.FillRectangle(foreBrush, y1, startY, Math.Abs(graphDesigner.Right - x1), Math.Abs(endY - startY));
                        }

                        DrawToolLabel(g, graphDesigner, GetPriceLabel(measureTool.StartPrice, strMeasureToolInTimed),
                            x1, startY + 2, true);
                    }
                    else if (endInChart)
                    {
                        // Only the end is in the chart. The start is cut when startY is greater
                        // than UpperBound, and the box top is held at UpperBound when the start
                        // lies above it.
                        if (startY > graphDesigner.UpperBound)
                            startEdge = GetBoundaryPoint(graphDesigner, new PointF(x1, startY), new PointF(y1, endY), slope, false, true);

                        g.DrawLine(foreLinePen, startEdge, new PointF(y1, endY));

                        if (startY < graphDesigner.UpperBound)
                        {
                            if (x1 < graphDesigner.ClientAreaLeft)
                                g.FillRectangle(foreBrush, graphDesigner.ClientAreaLeft, graphDesigner.UpperBound,
                                    Math.Abs(graphDesigner.ClientAreaLeft - y1), Math.Abs(endY - graphDesigner.UpperBound));
                            else
                                g.FillRectangle(foreBrush, y1, graphDesigner.UpperBound,
                                    Math.Abs(x1 - y1), Math.Abs(endY - graphDesigner.UpperBound));
                        }
                        else
                        {
                            g.FillRectangle(foreBrush, graphDesigner.ClientAreaLeft, startY, Math.Abs(graphDesigner.ClientAreaLeft - y1), Math.Abs(endY - startY));
                        }

                        DrawToolLabel(g, graphDesigner, GetPriceLabel(measureTool.EndPrice, strMeasureToolOutTimed),
                            y1 + 2f, endY, true);
                    }
                }
            }
            catch (Exception exc)
            {
                // The warning carries the exception's message and stack trace. Because the
                // exception is caught here, the method returns normally and its caller goes on
                // painting.
                GeneralEvents.Reference.RaiseWarning(this,
                    Exceptions.JustAnErrorMsg + exc.Message + Space.S + exc.StackTrace);
            }
            finally
            {
                if (brush != null)
                    brush.Dispose();

                if (foreBrush != null)
                    foreBrush.Dispose();

                if (foreLinePen != null)
                    foreLinePen.Dispose();

                if (p != null)
                    p.Dispose();
            }
        }

        /// <summary>
        /// Draws the measure tool when both of its points lie outside the chart area.
        /// </summary>
        private void DrawToolOutsideChart(Graphics g, GraphDesigner graphDesigner, Pen foreLinePen, SolidBrush foreBrush,
            float x1, int startY, float y1, int endY, float slope)
        {
            // This is called only from the two DrawTool branches where the end is level with or
            // lower than the start and neither point is in the chart. The start edge is computed
            // when the start lies above UpperBound or left of ClientAreaLeft. The end edge is
            // computed when the end lies above LowerBound or past Right.
            PointF startEdge = PointF.Empty;
            PointF endEdge = PointF.Empty;

            if (startY < graphDesigner.UpperBound || x1 < graphDesigner.ClientAreaLeft)
                startEdge = GetBoundaryPoint(graphDesigner, new PointF(x1, startY), new PointF(y1, endY), slope, false, true);

            if (endY < graphDesigner.LowerBound || y1 > graphDesigner.Right)
                endEdge = GetBoundaryPoint(graphDesigner, new PointF(x1, startY), new PointF(y1, endY), slope, true, false);

            // The tool is skipped when both x positions lie on the same outer side. The edges are
            // computed before this test and go unused when it returns.
            if (x1 < graphDesigner.ClientAreaLeft && y1 < graphDesigner.ClientAreaLeft ||
                x1 > graphDesigner.Right && y1 > graphDesigner.Right)
                return;

            // The cut line is drawn before any outline or fill is added.
            g.DrawLine(foreLinePen, startEdge, endEdge);

            // When the start is left of the plot but vertically within it, the result depends on
            // the end. If the end is past Right and within the bounds, two horizontal lines cross
            // the plot at endY and startY instead of a box. If the end is past Right but outside
            // the bounds, a box is drawn from UpperBound. Otherwise a horizontal line runs at
            // startY from ClientAreaLeft to the end x, and a vertical line runs at the end x from
            // UpperBound down to startY.
            if (x1 < graphDesigner.ClientAreaLeft && startY < graphDesigner.LowerBound && startY > graphDesigner.UpperBound)
            {
                if (y1 > graphDesigner.Right)
                {
                    if (endY > graphDesigner.UpperBound && endY < graphDesigner.LowerBound)
                    {
                        g.DrawLines(foreLinePen, new Point[]
                        {
                            new Point((int)graphDesigner.ClientAreaLeft, endY), new Point((int)graphDesigner.Right, endY)
                        });
                        g.DrawLines(foreLinePen, new Point[]
                        {
                            new Point((int)graphDesigner.ClientAreaLeft, startY), new Point((int)graphDesigner.Right, startY)
                        });
                        return;
                    }

                    g.FillRectangle(foreBrush, graphDesigner.ClientAreaLeft, graphDesigner.UpperBound, y1 - graphDesigner.ClientAreaLeft, startY - endY);
                    return;
                }

                g.DrawLines(foreLinePen, new Point[]
                {
                    new Point((int)graphDesigner.ClientAreaLeft, startY), new Point((int)y1, startY)
                });
                g.DrawLines(foreLinePen, new Point[]
                {
                    new Point((int)y1, (int)graphDesigner.UpperBound), new Point((int)y1, startY)
                });
                return;
            }

            // When the start is left of the plot and below LowerBound, one line is added. It is
            // horizontal at endY across the plot when the end is past Right, and otherwise
            // vertical at the end x over the full plot height. Any other placement gets only the
            // cut line.
            if (x1 < graphDesigner.ClientAreaLeft && startY > graphDesigner.LowerBound)
            {
                if (y1 > graphDesigner.Right)
                {
                    g.DrawLines(foreLinePen, new Point[]
                    {
                        new Point((int)graphDesigner.ClientAreaLeft, endY), new Point((int)graphDesigner.Right, endY)
                    });
                    return;
                }

                g.DrawLines(foreLinePen, new Point[]
                {
                    new Point((int)y1, (int)graphDesigner.LowerBound), new Point((int)y1, (int)graphDesigner.UpperBound)
                });
            }
        }

        /// <summary>
        /// Draws the start and end price labels when both points are inside the chart area.
        /// </summary>
        private void DrawPriceLabels(Graphics g, GraphDesigner graphDesigner, MeasureTool measureTool,
            float x1, int startY, float y1, int endY)
        {
            string strStartText;
            string strEndText;

            // This is called only when both points are inside the chart. For data without times
            // each label text is the bar's Date.ToString(), which GetPriceLabel then reformats
            // with RawDateFormat; for other data it is the bar's time.
            if (GraphSettings.DataType == GraphDataType.RawDataWithoutTimes)
            {
                strStartText = lstPriceDataFut[measureTool.Startindex].Date.ToString();
                strEndText = lstPriceDataFut[measureTool.Endindex].Date.ToString();
            }
            else
            {
                strStartText = lstPriceDataFut[measureTool.Startindex].Time.ToString();
                strEndText = lstPriceDataFut[measureTool.Endindex].Time.ToString();
            }

            // The start label sits 2 pixels below the start point and the end label 2 pixels right
            // of the end point. Both are passed with clipToChart false, so neither is checked
            // against the chart rectangle.
            DrawToolLabel(g, graphDesigner, GetPriceLabel(measureTool.StartPrice, strStartText), x1, startY + 2, false);
            DrawToolLabel(g, graphDesigner, GetPriceLabel(measureTool.EndPrice, strEndText), y1 + 2f, endY, false);
        }

        /// <summary>
        /// Builds the text of a price label: the price followed by its date or time.
        /// </summary>
        private string GetPriceLabel(float price, string strDateText)
        {
            // The price is formatted with DefaultNumberFormatNumeric and followed by MuSpace, the
            // date or time text and MuSpaceEnd. Only data without times sends its text through
            // Format.ApplyFormat; other text is used as given.
            string strPrice = price.ToString(Strings.DefaultNumberFormatNumeric);

            if (GraphSettings.DataType == GraphDataType.RawDataWithoutTimes)
                return strPrice + Space.MuSpace + Format.ApplyFormat(strDateText, Strings.RawDateFormat) + Space.MuSpaceEnd;

            return strPrice + Space.MuSpace + strDateText + Space.MuSpaceEnd;
        }

        /// <summary>
        /// Draws a label at the given point, moved left when it would pass the right edge of the chart.
        /// </summary>
        private void DrawToolLabel(Graphics g, GraphDesigner graphDesigner, string strText, float x, int y, bool clipToChart)
        {
            // Only the x position is adjusted; y is used unchanged. Example: with Right at 800, x
            // at 750 and a text 80 wide, 830 passes 800, so the label starts at 720.
            SizeF textSize = g.MeasureString(strText, toolFont);
            Point location;

            if (x + textSize.Width > graphDesigner.Right)
                location = new Point((int)(graphDesigner.Right - textSize.Width), y);
            else
                location = new Point((int)x, y);

            // When clipping is asked for, only the adjusted top-left corner is tested against
            // ChartRectangle. The rest of the text is not checked.
            if (!clipToChart || graphDesigner.ChartRectangle.Contains(location.X, location.Y))
                g.DrawString(strText, toolFont, toolTextBrush, location);
        }
        #endregion
    }
}
