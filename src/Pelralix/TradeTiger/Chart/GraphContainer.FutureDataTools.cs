/*
 * Scans a list of chart drawing tools for the latest moment any of them reaches. If that moment
 * falls on a later day than the last loaded futures bar, it calls A with it. A second method
 * extends a line from a point along a slope until it meets the chart's left or right edge or its
 * top or bottom bound. CheckFutureDataForTools reads ChartBaseData and lstPriceDataFut, which
 * belong to the rest of GraphContainer, and treats the last element of each as its newest bar.
 * Both methods catch every exception, log it through GeneralEvents.Reference.WriteLog and return
 * normally, so callers never see a failure.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Xpf.Core;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Tools;


namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
    {
        /// <summary>
        /// Finds the largest end moment among the tools in one pass, then compares its day with the
        /// newest futures bar. A null list, an unparsable date or time, or any other exception
        /// stops the scan, is logged, and leaves A uncalled.
        /// </summary>
        internal void CheckFutureDataForTools(List<ITool> tools)
        {
            try
            {
                // With no base bars there is no starting point for the running maximum, so nothing
                // is checked and A is not called.
                if (ChartBaseData.Count == 0)
                    return;

                // The Date field is an int, and ToString turns it into digits before it is joined
                // with the bar's Time for parsing.
                int lastDate = ChartBaseData[ChartBaseData.Count - 1].Date;
                // The running maximum starts at the last loaded bar, not at DateTime.MinValue. A
                // tool therefore only counts once it lies after the newest bar. Date and time are
                // joined with the separator from StringResources.Get(1008) so that Convert.ToDateTime can
                // parse them as one value.
                DateTime endDateOfLatestTool = Convert.ToDateTime(string.Concat(lastDate.ToString(), StringResources.Get(1008), ChartBaseData[ChartBaseData.Count - 1].Time));
                // Each tool is visited once, in list order. Order does not matter because only the
                // maximum is kept.
                int toolIndex = 0;
                while (toolIndex < tools.Count)
                {
                    // Tool types with no case here are skipped. They never move the running
                    // maximum and never trigger a load.
                    switch (tools[toolIndex].ToolType)
                    {
                        // Both trend-line kinds are read through the same TTTrendLineNew class, so
                        // either enum value must be backed by that class to be counted.
                        case Constants.ToolType.TrendLine:
                        case Constants.ToolType.RectTrendLine:
                            // The 'as' cast gives null when the object's class does not match its
                            // ToolType, and such a tool is then ignored without error.
                            TTTrendLineNew ttTrendLineNew1 = (object)tools[toolIndex] as TTTrendLineNew;
                            if (ttTrendLineNew1 != null)
                            {
                                // For tools that span two points, the end date and time are used,
                                // so only the end anchor can push the maximum forward.
                                string date1 = ttTrendLineNew1.EndDate;
                                string str1 = ttTrendLineNew1.EndTime;
                                DateTime dateTime1 = Convert.ToDateTime(string.Concat(date1.ToString(), StringResources.Get(1008), str1));
                                // A strict comparison means a tool ending exactly at the current
                                // maximum leaves it unchanged.
                                if (dateTime1 > endDateOfLatestTool)
                                    endDateOfLatestTool = dateTime1;
                            }
                            break;
                        case Constants.ToolType.Retracement:
                            ReTracementLineNew reTracementLineNew1 = (object)tools[toolIndex] as ReTracementLineNew;
                            if (reTracementLineNew1 != null)
                            {
                                string date1 = reTracementLineNew1.EndDate;
                                string str1 = reTracementLineNew1.EndTime;
                                DateTime dateTime1 = Convert.ToDateTime(string.Concat(date1.ToString(), StringResources.Get(1008), str1));
                                if (dateTime1 > endDateOfLatestTool)
                                    endDateOfLatestTool = dateTime1;
                            }
                            break;
                        // Symbols, letters and vertical lines have a single anchor, so their Date
                        // and Time stand in for an end point.
                        case Constants.ToolType.Symbol:
                            SymbolNew symbolNew = (object)tools[toolIndex] as SymbolNew;
                            if (symbolNew != null)
                            {
                                string date1 = symbolNew.Date;
                                string str1 = symbolNew.Time;
                                DateTime dateTime1 = Convert.ToDateTime(string.Concat(date1.ToString(), StringResources.Get(1008), str1));
                                if (dateTime1 > endDateOfLatestTool)
                                    endDateOfLatestTool = dateTime1;
                            }
                            break;
                        case Constants.ToolType.Letter:
                            LetterNew letterNew = (object)tools[toolIndex] as LetterNew;
                            if (letterNew != null)
                            {
                                string date1 = letterNew.Date;
                                string str1 = letterNew.Time;
                                DateTime dateTime1 = Convert.ToDateTime(string.Concat(date1.ToString(), StringResources.Get(1008), str1));
                                if (dateTime1 > endDateOfLatestTool)
                                    endDateOfLatestTool = dateTime1;
                            }
                            break;
                        case Constants.ToolType.VerticalLine:
                            VerticalLineNew verticalLineNew = (object)tools[toolIndex] as VerticalLineNew;
                            if (verticalLineNew != null)
                            {
                                string date1 = verticalLineNew.Date;
                                string str1 = verticalLineNew.Time;
                                DateTime dateTime1 = Convert.ToDateTime(string.Concat(date1.ToString(), StringResources.Get(1008), str1));
                                if (dateTime1 > endDateOfLatestTool)
                                    endDateOfLatestTool = dateTime1;
                            }
                            break;
                        case Constants.ToolType.FibonacciExtension:
                            FibonacciExtensionLineNew extensionLineNew = (object)tools[toolIndex] as FibonacciExtensionLineNew;
                            if (extensionLineNew != null)
                            {
                                string date1 = extensionLineNew.EndDate;
                                string str1 = extensionLineNew.EndTime;
                                DateTime dateTime1 = Convert.ToDateTime(string.Concat(date1.ToString(), StringResources.Get(1008), str1));
                                if (dateTime1 > endDateOfLatestTool)
                                    endDateOfLatestTool = dateTime1;
                            }
                            break;
                        // Rectangular and circular zones share the ZoneRectangleNew class and its
                        // end anchor.
                        case Constants.ToolType.RectZone:
                        case Constants.ToolType.CircleZone:
                            ZoneRectangleNew zoneRectangleNew = (object)tools[toolIndex] as ZoneRectangleNew;
                            if (zoneRectangleNew != null)
                            {
                                string date1 = zoneRectangleNew.EndDate;
                                string str1 = zoneRectangleNew.EndTime;
                                DateTime dateTime1 = Convert.ToDateTime(string.Concat(date1.ToString(), StringResources.Get(1008), str1));
                                if (dateTime1 > endDateOfLatestTool)
                                    endDateOfLatestTool = dateTime1;
                            }
                            break;
                        // PitchFork and the Fibonacci tools below follow the same pattern: cast,
                        // read EndDate and EndTime, keep the later moment.
                        case Constants.ToolType.PitchFork:
                            PitchFork pitchFork = (object)tools[toolIndex] as PitchFork;
                            if (pitchFork != null)
                            {
                                string date1 = pitchFork.EndDate;
                                string str1 = pitchFork.EndTime;
                                DateTime dateTime1 = Convert.ToDateTime(string.Concat(date1.ToString(), StringResources.Get(1008), str1));
                                if (dateTime1 > endDateOfLatestTool)
                                    endDateOfLatestTool = dateTime1;
                            }
                            break;
                        case Constants.ToolType.FibonacciFan:
                            FibonacciFan fibonacciFan = (object)tools[toolIndex] as FibonacciFan;
                            if (fibonacciFan != null)
                            {
                                string date1 = fibonacciFan.EndDate;
                                string str1 = fibonacciFan.EndTime;
                                DateTime dateTime1 = Convert.ToDateTime(string.Concat(date1.ToString(), StringResources.Get(1008), str1));
                                if (dateTime1 > endDateOfLatestTool)
                                    endDateOfLatestTool = dateTime1;
                            }
                            break;
                        case Constants.ToolType.FibonacciArc:
                            FibonacciArc fibonacciArc = (object)tools[toolIndex] as FibonacciArc;
                            if (fibonacciArc != null)
                            {
                                string date1 = fibonacciArc.EndDate;
                                string str1 = fibonacciArc.EndTime;
                                DateTime dateTime1 = Convert.ToDateTime(string.Concat(date1.ToString(), StringResources.Get(1008), str1));
                                if (dateTime1 > endDateOfLatestTool)
                                    endDateOfLatestTool = dateTime1;
                            }
                            break;
                        // A measure tool counts just like the drawing tools, so measuring into
                        // empty future space can also trigger a load.
                        case Constants.ToolType.Measure:
                            MeasureTool measureTool = (object)tools[toolIndex] as MeasureTool;
                            if (measureTool != null)
                            {
                                string date1 = measureTool.EndDate;
                                string str1 = measureTool.EndTime;
                                DateTime dateTime1 = Convert.ToDateTime(string.Concat(date1.ToString(), StringResources.Get(1008), str1));
                                if (dateTime1 > endDateOfLatestTool)
                                    endDateOfLatestTool = dateTime1;
                            }
                            break;
                        case Constants.ToolType.FibonacciTime:
                            FibonacciTime fibonacciTime = (object)tools[toolIndex] as FibonacciTime;
                            if (fibonacciTime != null)
                            {
                                string date1 = fibonacciTime.EndDate;
                                string str1 = fibonacciTime.EndTime;
                                DateTime dateTime1 = Convert.ToDateTime(string.Concat(date1.ToString(), StringResources.Get(1008), str1));
                                if (dateTime1 > endDateOfLatestTool)
                                    endDateOfLatestTool = dateTime1;
                            }
                            break;
                        // RectBox is read through RectangleBox, a different class from the
                        // ZoneRectangleNew used for zones.
                        case Constants.ToolType.RectBox:
                            RectangleBox rectangleBox = (object)tools[toolIndex] as RectangleBox;
                            if (rectangleBox != null)
                            {
                                string date1 = rectangleBox.EndDate;
                                string str1 = rectangleBox.EndTime;
                                DateTime dateTime1 = Convert.ToDateTime(string.Concat(date1.ToString(), StringResources.Get(1008), str1));
                                if (dateTime1 > endDateOfLatestTool)
                                    endDateOfLatestTool = dateTime1;
                            }
                            break;
                        // For a freehand stroke only the stored end point is read, so points drawn
                        // earlier in the stroke are not checked even if they lie later in time.
                        case Constants.ToolType.FreeHand:
                            FreeHandNew freeHandNew = (object)tools[toolIndex] as FreeHandNew;
                            if (freeHandNew != null)
                            {
                                string date1 = freeHandNew.EndDate;
                                string str1 = freeHandNew.EndTime;
                                DateTime dateTime1 = Convert.ToDateTime(string.Concat(date1.ToString(), StringResources.Get(1008), str1));
                                if (dateTime1 > endDateOfLatestTool)
                                    endDateOfLatestTool = dateTime1;
                            }
                            break;
                    }
                    // The increment sits after the switch so every path, including unmatched
                    // types, advances to the next tool.
                    ++toolIndex;
                }
                // With no futures bars loaded, nothing is compared and A is not called, even if
                // tools reach past the base data.
                if (lstPriceDataFut.Count > 0)
                {
                    int lastFutureDate = lstPriceDataFut[lstPriceDataFut.Count - 1].Date;
                    // If no tool passed the newest base bar, this is that bar's own day. A is then
                    // called only if the base data already runs later than the futures data.
                    DateTime toolDate = endDateOfLatestTool.Date;
                    // Only the calendar day is compared. Both sides are integers, and the tool's
                    // day is formatted with StringResources.Get(2105) so that it matches the layout of the
                    // Date field. The ordering holds only while the two layouts agree. A tool
                    // later on the same day as the last futures bar does not trigger a load.
                    if (lastFutureDate < Convert.ToInt32(toolDate.ToString(StringResources.Get(2105))))
                        A(endDateOfLatestTool);
                }
            }
            catch (Exception ex)
            {
                // The full exception text, including its stack trace, is logged. The exception is
                // swallowed, so the caller goes on as if the check had finished.
                GeneralEvents.Reference.WriteLog(this, string.Concat(StringResources.Get(83575), ex.ToString()));
            }
        }

        /// <summary>
        /// Every line it builds obeys Y = P1.Y - slope * (X - P1.X), so a positive slope rises
        /// toward the right in screen coordinates where Y grows downward. P2 only sets the
        /// direction when no extension flag is set. Example: P1 = (100, 200), slope 0.5, rightward,
        /// ChartWidth 500 gives Y = 0.5 * (100 - 500) + 200 = 0. With ChartTop 10, Y is clamped to
        /// 10 and X = (200 - 10 + 50) / 0.5 = 480.
        /// </summary>
        public PointF GetEndPointBySlope(GraphDesigner oGraph, PointF P1, PointF P2, float slope, bool rightExtension, bool leftExtension)
        {
            // The end point starts at (0, 0). It is returned unchanged when P1.X equals P2.X and
            // neither flag is set, or when an exception is thrown before any field is assigned.
            PointF endPoint = new Point();
            try
            {
                // The left branch is checked first, so when both extension flags are set the line
                // is always extended leftward.
                if (leftExtension || P1.X > P2.X)
                {
                    endPoint.X = 0f;
                    // At X = 0 this reduces to P1.Y + slope * P1.X. For example, P1 = (100, 200)
                    // with slope 0.5 gives Y = 250.
                    endPoint.Y = -slope * (endPoint.X - P1.X) + P1.Y;
                    // The slope test prevents division by zero. A horizontal line is never clamped
                    // and keeps Y = P1.Y at the edge.
                    if (oGraph.ChartTop > endPoint.Y && slope != 0f)
                    {
                        endPoint.Y = oGraph.ChartTop;
                        // The edge point is moved back along the line to where it crosses the
                        // bound, using X = (P1.Y - Y + slope * P1.X) / slope.
                        endPoint.X = (P1.Y - endPoint.Y + slope * P1.X) / slope;
                    }
                    else if (endPoint.Y > oGraph.ChartOffset + oGraph.ChartBottom && slope != 0f)
                    {
                        // Continuing the example with ChartOffset + ChartBottom at 240 and
                        // ChartBottom at 230, Y becomes 230 and X = (200 - 230 + 50) / 0.5 = 40.
                        endPoint.Y = oGraph.ChartBottom;
                        endPoint.X = (P1.Y - endPoint.Y + slope * P1.X) / slope;
                    }
                }
                else if (rightExtension || P1.X < P2.X)
                {
                    // The right edge is ChartWidth, so the end point's X is given in the chart's
                    // own coordinates, measured from 0.
                    endPoint.X = oGraph.ChartWidth;
                    endPoint.Y = slope * (P1.X - endPoint.X) + P1.Y;
                    if (oGraph.ChartTop > endPoint.Y)
                    {
                        // The slope check is nested here, unlike in the left branch, but the
                        // effect is the same: a horizontal line is not clamped.
                        if (slope != 0f)
                        {
                            endPoint.Y = oGraph.ChartTop;
                            endPoint.X = (P1.Y - endPoint.Y + slope * P1.X) / slope;
                        }
                    }
                    else if (endPoint.Y > oGraph.ChartOffset + oGraph.ChartBottom && slope != 0f)
                    {
                        endPoint.Y = oGraph.ChartBottom;
                        endPoint.X = (P1.Y - endPoint.Y + slope * P1.X) / slope;
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message and stack trace are logged, joined by the same separator
                // resource used elsewhere in this file. The partly computed point is still
                // returned.
                GeneralEvents.Reference.WriteLog(this, string.Concat(StringResources.Get(83626), ex.Message, StringResources.Get(1008), ex.StackTrace));
            }
            // Callers get a point even after a failure, so they cannot tell a clamped result from
            // a default or partial one.
            return endPoint;
        }
    }
}
