/*
 * Hit testing and small helpers for the chart control: the methods check whether a mouse position
 * falls inside a rectangle, on a vertical segment, on a straight line, or on one of a Fibonacci
 * arc's levels or arcs, each within a few pixels. IsMouseAtLevel turns the arc's stored locations
 * into pixel positions through SetLocationX and passes them to IsContainedOnLine, then tests each
 * level from the arc's Bounds. The control's Width, GeneralData.Settings, graphInstContainer and
 * CurrentGraph are read as shared state. Most methods log errors through GeneralDefene.WriteLog
 * and return false or null, while IsMouseAtLevel rethrows.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Pelralix.TradeTiger;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using System.Runtime.InteropServices;
using Pelralix.TradeTiger.Data;
using Pelralix;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
    {
        /// <summary>
        /// Maps a heat map error code to a message; several codes share one message (for example 1,
        /// 6 and 7 all mean invalid x data).
        /// </summary>
        private static string GetHeatMapException(int code)
        {
            try
            {
                switch (code)
                {
                    case 1:
                    case 7:
                    case 6: { return "Invalid x data"; }
                    case 3:
                    case 5: { return "Invalid volume amount values"; }
                    case 4:
                    case 8: { return "Invalid y data"; }
                    case 2: { return "Failed parsing xml data"; }
                    case 9: { return "Style not supported"; }
                    case 10: { return "Header not available"; }
                    case 11: { return "Invalid Data Available"; }
                    case 12: { return "Invalid values present"; }
                    // Any code not listed, including 0 and negative codes, gives null, so callers
                    // must allow a null message.
                    default: { return null; }
                }
            }
            catch (Exception ex)
            {
                GeneralDefene.WriteLog(GeneralEvents.Reference, null, "Error In GetHeatMapException(int code)", ex);
                return null;
            }
        }

        /// <summary>
        /// returns Divider's stroke
        /// </summary>
        /// <returns>divider pen style & color</returns>
        public Pen DividerForLineStyle()
        {
            try
            {
                // A new Pen is built on every call from the divider color and width in settings;
                // Pen is IDisposable, so the caller owns it and should dispose it.
                Pen p = new Pen(GeneralData.Settings.DividerLineColor, GeneralData.Settings.DividerLineSetting.Width);
                // A style name not matched below, or a different letter case, leaves the pen at
                // its default solid dash style.
                switch (GeneralData.Settings.DividerLineSetting.Style)
                {
                    case "Dashed": { p.DashStyle = DashStyle.Dash; break; }
                    case "DashDot": { p.DashStyle = DashStyle.DashDot; break; }
                    case "DashDotDot": { p.DashStyle = DashStyle.DashDotDot; break; }
                    case "Dotted":  { p.DashStyle = DashStyle.Dot; break; }
                    case "Solid": { p.DashStyle = DashStyle.Solid; break; }
                }
                return p;
            }
            catch (Exception ex)
            {
                GeneralDefene.WriteLog(GeneralEvents.Reference, this, "Error In DividerForLineStyle()", ex);
                return null;
            }
        }
        /// <summary>
        /// to check on mouse cursor location
        /// </summary>
        /// <param name="bounds">bounds of an object</param>
        /// <param name="x">mouse x co-ordinate</param>
        /// <param name="y">mouse y co-ordinate</param>
        private bool IsEnteredPoint(Rectangle bounds, float x, float y)
        {
            try
            {
                // NaN and infinite coordinates are rejected up front, because Convert.ToInt32
                // would throw on them.
                if (float.IsInfinity(x) || float.IsInfinity(y)) return false;
                if (float.IsNaN(x) || float.IsNaN(y)) return false;

                // Convert.ToInt32 rounds to the nearest integer (halves to even) instead of
                // truncating.
                int intx = System.Convert.ToInt32(x);
                int inty = System.Convert.ToInt32(y);
                // The horizontal test runs only when the rounded x is positive, so any x of zero
                // or less passes on the vertical test alone.
                if (intx > 0)
                {
                    // One pixel of slack on each side: with Left 10 and Width 20, rounded x values
                    // 9 through 31 pass.
                    if (bounds.Left > intx + 1 || bounds.Left + bounds.Width < intx - 1)
                        return false;
                }
                if (bounds.Top > inty + 1 || bounds.Top + bounds.Height < inty - 1)
                    return false;
                return true;
            }
            catch (Exception ex)
            {
                GeneralDefene.WriteLog(GeneralEvents.Reference, this, "Error In IsEnteredPoint(Rectangle bounds, float x, float y)", ex);
                return false;
            }
        }
        /// <summary>
        /// True only for a segment with equal X ends when the point is within 4 pixels in X and its
        /// Y lies between start.Y and end.Y inclusive; start.Y must be the smaller Y or no point
        /// matches.
        /// </summary>
        private static bool HorzLine(Point start, Point end, Point point)
        {
            try
            {
                if (Math.Abs(point.X - start.X) <= 4)
                    if (start.X == end.X)
                        if (point.Y >= start.Y)
                            if (point.Y <= end.Y)
                                return true;
                return false;
            }
            catch (Exception ex)
            {
                GeneralDefene.WriteLog(GeneralEvents.Reference, null, "Error In HorzLine " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Used of to check whether the point is Contained on line in the graph
        /// </summary>
        /// <param name="start">Starting point</param>
        /// <param name="end">Ending point</param>
        /// <param name="point">Mouse point</param>
        /// <param name="L_margin">Left margin value</param>
        /// <param name="R_margin">Right maring value</param>
        /// <returns>Returns True or false if the point contains on line </returns>
        private bool IsContainedOnLine(Point start, Point end, Point point, bool L_margin = false, bool R_margin = false)
        {
            try
            {
                // The ends are swapped so start is always the left end, which the range checks and
                // slope below rely on.
                if (start.X > end.X)
                {
                    Point temp = end;
                    end = start;
                    start = temp;
                }
                #region Checking the is Horzhorzontal or vertical
                // A segment less than 4 pixels wide is treated as vertical: any point within 4
                // pixels in X matches, whatever its Y.
                if ((Math.Abs(start.X - end.X)) < 4)
                {
                    if ((Math.Abs(point.X - start.X)) <= 4)
                        return true;
                    else if (point.X == start.X)
                        return true;
                    else
                        return false;
                }
                // Unless the matching margin flag is set, a point left of start or right of end is
                // rejected; setting a flag lets the line count as extended past that end.
                if ((point.X < start.X) && (L_margin == false))
                    return false;
                if ((point.X > end.X) && (R_margin == false))
                    return false;
                // A horizontal segment matches any point within 4 pixels of its Y.
                if (start.Y == end.Y)  //Horzhorzontal verticval conection
                {
                    if (Math.Abs(point.Y - start.Y) <= 4)
                        return true;
                    else if (point.Y == start.Y)
                        return true;
                    else
                        return false;
                }
                #endregion
                #region Calculate the point and check whether the point is on line
                //Calculate the slope
                float slope = ((end.Y - start.Y) / (float)(end.X - start.X));

                int x1 = start.X, x2 = end.X, y1 = 0, y2 = 0, ltpX1 = start.Y, ltpX2 = end.Y;
                int z3 = 0, panelWidth = this.Width;
                // With y1 and y2 both zero, leftX reduces to -x1 / (x2 - x1) and panelWidth
                // cancels, so rightY becomes start.Y - slope * start.X, the line's intercept at X
                // zero. If this.Width is 0 the quotient is NaN, the conversion below throws and
                // the catch returns false.
                float leftX = (float)((y2 - y1) * (ltpX1 - z3) - (panelWidth - z3) * (x1 - y1)) / (float)((panelWidth - z3) * (x2 - x1) - (y2 - y1) * (ltpX2 - ltpX1));
                float rightY = ltpX1 + leftX * (ltpX2 - ltpX1);

                // slope * point.X + rightY is the line's Y at the mouse X. For start (10,20), end
                // (30,60): slope 2, leftX -0.5, rightY 0, so at X 20 the line Y is 40.
                int str = Convert.ToInt32(Math.Floor((slope * point.X + rightY)));
                int end_ = Convert.ToInt32(Math.Ceiling((slope * point.X + rightY)));
                // The point matches when its Y is within 3 pixels of the floor or ceiling of the
                // line Y, so in the example Y values 37 through 43 match.
                if ((end_ == point.Y) || (str == point.Y) || ((Math.Abs(end_ - point.Y)) < 4) || ((Math.Abs(str - point.Y)) < 4))
                    return true;
                else
                    return false;
                #endregion
            }
            catch (Exception ex)
            {
                GeneralDefene.WriteLog(GeneralEvents.Reference, this, "Error In IsContainedOnLine(Point start, Point end, Point point, bool L_margin = false, bool R_margin = false)", ex);
                return false;
            }
        }
        /// <summary>
        /// Same test as the Point overload for float end points; the mouse point stays integral,
        /// and the same intercept reduction and zero-width behavior apply.
        /// </summary>
        private bool IsContainedOnLine(PointF start, PointF end, Point point, bool L_margin = false, bool R_margin = false)
        {
            try
            {
                if (start.X > end.X)
                {
                    PointF temp = end;
                    end = start;
                    start = temp;
                }
                #region Checking the is Horzhorzontal or vertical
                if ((Math.Abs(start.X - end.X)) < 4)
                {
                    if ((Math.Abs(point.X - start.X)) <= 4.0f)
                        return true;
                    else if (point.X == start.X)
                        return true;
                    else
                        return false;
                }
                if ((point.X < start.X) && (L_margin == false))
                    return false;
                if ((point.X > end.X) && (R_margin == false))
                    return false;
                if (start.Y == end.Y)  //Horzhorzontal verticval conection
                {
                    if (Math.Abs(point.Y - start.Y) <= 4.0f)
                        return true;
                    else if (point.Y == start.Y)
                        return true;
                    else
                        return false;
                }
                #endregion
                #region Calculate the point and check whether the point is on line
                //Calculate the slope
                float slope = ((end.Y - start.Y) / (float)(end.X - start.X));

                float x1 = start.X, x2 = end.X, y1 = 0, y2 = 0, ltpX1 = start.Y, ltpX2 = end.Y;
                float z3 = 0.0F, panelWidth = this.Width;
                float leftX = ((y2 - y1) * (ltpX1 - z3) - (panelWidth - z3) * (x1 - y1)) / ((panelWidth - z3) * (x2 - x1) - (y2 - y1) * (ltpX2 - ltpX1));
                float rightY = ltpX1 + leftX * (ltpX2 - ltpX1);

                int str = Convert.ToInt32(Math.Floor((slope * point.X + rightY)));
                int end_ = Convert.ToInt32(Math.Ceiling((slope * point.X + rightY)));
                if ((end_ == point.Y) || (str == point.Y) || ((Math.Abs(end_ - point.Y)) < 4) || ((Math.Abs(str - point.Y)) < 4))
                    return true;
                else
                    return false;
                #endregion
            }
            catch (Exception ex)
            {
                GeneralDefene.WriteLog(GeneralEvents.Reference, this, "Error In IsContainedOnLine(Point start, Point end, Point point, bool L_margin = false, bool R_margin = false)", ex);
                return false;
            }
        }

        /// <summary>
        /// Tests whether the mouse is on a Fibonacci arc's base line, on one of its horizontal
        /// levels or on one of its arcs, using a 4 pixel level tolerance and a 2 pixel arc
        /// tolerance.
        /// </summary>
        private bool IsMouseAtLevel(FibonacciArc ibs, Point point)
        {
            try
            {
                string symbol = GetSymbol(ibs);
                if (symbol.ValueLength() == 0) return false;
                // The arc can only be hit when its symbol has a graph instance in
                // graphInstContainer.
                if ((symbol == null) || (!graphInstContainer.ContainsKey(symbol)))
                    return false;
                float ibsstartPoint1X, ibsstartPoint2X, ibsendPoint1X, ibsendPoint2X;
                // The one-argument SetLocationX results serve as X values and the results of the
                // overload given the symbol serve as Y values of the base line end points.
                ibsstartPoint1X = this.SetLocationX(ibs.FirstLocationOne);
                ibsstartPoint2X = this.SetLocationX(ibs.FirstLocationTwo, symbol);
                ibsendPoint1X = this.SetLocationX(ibs.SecondLocationOne);
                ibsendPoint2X = this.SetLocationX(ibs.SecondLocationTwo, symbol);
                // The base line from the first to the second location is tested first, with no
                // margin extension.
                if (this.IsContainedOnLine(new Point((int)ibsstartPoint1X, (int)ibsstartPoint2X), new Point((int)ibsendPoint1X, (int)ibsendPoint2X), point)) return true;
                // Equal end Y values give a span of zero, so every level offset would be zero and
                // no level or arc is tested.
                if ((Math.Abs(ibsstartPoint2X - ibsendPoint2X)) == 0) return false;
                float ARCPoint1X = 0.0f, ARCPoint2X = 0.0f;
                // Rectangle charts position the arc X values with an empty symbol instead of the
                // arc's own symbols.
                if (this.CurrentGraph.currentChartType != Constants.GraphDataType.rectangle)
                {
                    ARCPoint1X = this.SetLocationX(Convert.ToSingle(ibs.ArcLocationOne), ibs.ArcSymbolOne);
                    ARCPoint2X = this.SetLocationX(Convert.ToSingle(ibs.ArcLocationTwo), ibs.ArcSymbolTwo);
                }
                else
                {
                    ARCPoint1X = this.SetLocationX(Convert.ToSingle(ibs.ArcLocationOne), "");
                    ARCPoint2X = this.SetLocationX(Convert.ToSingle(ibs.ArcLocationTwo), "");
                }
                int ibsArcStartPointX = (int)this.SetLocationX(ibs.FirstLocationTwo, symbol);
                int ibsArcEndPointX = (int)this.SetLocationX(ibs.SecondLocationTwo, symbol);
                // The span is taken after truncating both Y positions to integers and drives every
                // level offset.
                float ABSValue = Math.Abs(ibsArcStartPointX - ibsArcEndPointX);
                float ibsArcStartPointY = 0.0f;
                float Increasedvalue = 0.0f;
                foreach (float incvalue in ibs.Bounds)
                {
                    // Each bound is a percentage of the span: a span of 200 and a bound of 61.8
                    // give an offset of 123.6 pixels.
                    Increasedvalue = (ABSValue * incvalue) / 100;
                    // The level Y is only computed and tested when the first arc X is left of the
                    // second.
                    if (ARCPoint1X < ARCPoint2X)
                    {
                        // The level is placed above or below the second location's Y depending on
                        // which stored value is smaller.
                        if (ibs.FirstLocationTwo < ibs.SecondLocationTwo)
                        {
                            ibsArcStartPointY = (float)this.SetLocationX(ibs.SecondLocationTwo, symbol) + Increasedvalue;
                        }
                        else
                        {
                            ibsArcStartPointY = (float)this.SetLocationX(ibs.SecondLocationTwo, symbol) - Increasedvalue;
                        }
                    }
                    if (!float.IsNaN(ibsArcStartPointY) && !float.IsInfinity(ibsArcStartPointY))
                    {
                        // A level matches when the mouse Y is within 4 pixels of it; X is not
                        // checked for levels.
                        if (ARCPoint1X < ARCPoint2X && Math.Abs(ibsArcStartPointY - point.Y) <= 4.0f)
                            return true;
                        // The arc centre is the second arc X with the second location's truncated
                        // Y.
                        float distanceX = ARCPoint2X - point.X;
                        float distanceY = ibsArcEndPointX - point.Y;
                        double radius = Math.Sqrt(distanceX * distanceX + distanceY * distanceY);
                        // The arc matches when the mouse's distance from the centre lies strictly
                        // within 2 pixels of the offset: centre (300,150), offset 100 and mouse
                        // (300,249) give 99, which matches.
                        if (ARCPoint1X < ARCPoint2X && Increasedvalue - 2 < radius && Increasedvalue + 2 > radius)
                            return true;
                    }
                }
                return false;
            }
            catch (Exception)
            {
                // Unlike the other hit tests, errors are not logged here and propagate to the
                // caller.
                throw;
            }
        }
    }
}
