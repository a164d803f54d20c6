/*
 * Handles mouse work on the chart control: hit-testing a click against a pitchfork, drawing a
 * price-distance overlay while Control is held, switching the cursor near panel borders, and
 * building news symbols and their index positions. CheckIsPitchForkClicked gets the fork's pixel
 * handle points from GetPitchForkChannelMidPoint and then tests the median line and each clickable
 * fork line. Per-panel state is looked up in graphInstContainer by instrument-and-template name,
 * and news comes from the main graph designer's LstAllNews. Every method except InterpolatePoint
 * catches exceptions and logs them through GeneralExceptions.Log, so callers get a default result
 * instead of an exception.
 */
#region Namespaces

using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;

using Constants = Pelralix.TradeTiger.Global.Constants;

using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Research;
#endregion

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
    {
        /// <summary>
        /// Returns true when the mouse point lies on the fork's median line or on any clickable
        /// line in PitchForkLineSeries. The median is tested first and the lines follow in list
        /// order; the first hit returns at once. Any exception is logged and reported as a miss.
        /// </summary>
        private bool CheckIsPitchForkClicked(MouseEventArgs a, PitchFork e)
        {
            try
            {
                // The tool's template name drives every value-to-pixel conversion below; an empty
                // name cannot be mapped, so the click counts as a miss.
                var y = GetToolTemplateName(e);
                if (y.Length == 0)
                {
                    return false;
                }

                var al = new PointF();
                var @as = new PointF();
                var by = new PointF();
                var cm = new PointF();
                // Fills al with the anchor handle, @as and by with the other two handles, all in
                // pixels. If that call logs an exception, the points it has not set yet stay at
                // their default of (0,0).
                GetPitchForkChannelMidPoint(e, ref al, ref @as, ref by, ref cm);
                // The midpoint is recomputed from @as and by so it always matches them. Example:
                // @as=(100,40), by=(140,80) gives cm=(120,60).
                cm.X = (@as.X + by.X)/2;
                cm.Y = (@as.Y + by.Y)/2;
                // ct is the slope from the anchor through the midpoint, which is the direction of
                // the median line.
                var ct = CalculateSlope(this, al.X, cm.X, al.Y, cm.Y);
                // Extends the median from the anchor along slope ct to an end point cx, using the
                // three handles and the fork type.
                var cx = GetMedianLineEndPoint(this, al.X, al.Y, ct, al, @as, by, e.PitchForkType);
                // cy is the slope of the extended median and feeds the flag choice below.
                var cy = CalculateSlope(this, al.X, cx.X, al.Y, cx.Y);
                bool dc;
                // The flag pair passed to IsPointOnLine depends on the fork's orientation. If the
                // anchor lies right of @as, or the median slopes negatively, the pair is (true,
                // false); otherwise it is (false, true).
                if (@al.X > @as.X || cy < 0)
                {
                    dc = IsPointOnLine(al, cx, new Point(a.X, a.Y), true, false);
                }
                else
                {
                    dc = IsPointOnLine(al, cx, new Point(a.X, a.Y), false, true);
                }
                if (dc) return true;
                // Only lines marked Clickable are hit-tested; the others are skipped entirely.
                foreach (ChartLine dt in e.PitchForkLineSeries)
                {
                    if (dt.Clickable)
                    {
                        // Start and end points are first mapped with GetDistanceFromDateWRTWidth
                        // for X and the tool's template name for Y. The X values are replaced in
                        // both branches below.
                        float ea = GetDistanceFromDateWRTWidth(dt.x0);
                        float er = ChangeValueToPixelCoordinateCenter(dt.y0, y);
                        float gc = GetDistanceFromDateWRTWidth(dt.x1);
                        float gk = ChangeValueToPixelCoordinateCenter(dt.y1, y);
                        PointF gr;
                        PointF gt;
                        // On non-category charts each X is mapped with the line's own template
                        // names. On category charts it is mapped with an empty name, as
                        // GetPitchForkChannelMidPoint does for the handles.
                        if (MainContainer.CurrGraphDataType != Constants.GraphDataType.category)
                        {
                            ea = ChangeValueToPixelCoordinateCenter(BuildDateTimeFromValue(dt.x0),
                                                                    dt.TemplateName);
                            gc = ChangeValueToPixelCoordinateCenter(BuildDateTimeFromValue(dt.x1),
                                                                    dt.TemplateName1);
                            gr = new PointF(ea, er);
                            gt = new PointF(gc, gk);
                        }
                        else
                        {
                            ea = ChangeValueToPixelCoordinateCenter(BuildDateTimeFromValue(dt.x0), "");
                            gc = ChangeValueToPixelCoordinateCenter(BuildDateTimeFromValue(dt.x1), "");
                            gr = new PointF(ea, er);
                            gt = new PointF(gc, gk);
                        }
                        bool @if = false;
                        bool @in = false;
                        float @is = 0;
                        // A horizontal line leaves both extension flags false. Otherwise
                        // GetLineExtensionFlags derives them from the three handles and the fork
                        // type. These flags are used only in the final IsPointOnLine test.
                        if (dt.LineSlope == 0)
                        {
                            @if = false;
                            @in = false;
                        }
                        else
                        {
                            GetLineExtensionFlags(ref al, ref @as, ref by, ref @if, ref @in, e.PitchForkType);
                        }
                        // ExtendMode 1 computes this line's own slope and chooses the extension
                        // direction the same way the median did. ExtendMode 2 extends with both
                        // flags false. Any other mode leaves @is at 0, so only the test al.X >
                        // @as.X decides its direction.
                        if (dt.ExtendMode == 1)
                        {
                            @is = CalculateSlope(this, gr.X, gt.X, gr.Y, gt.Y);
                            if (@al.X > @as.X || @is < 0)
                            {
                                ExtendLineToChartBounds(ref ea, dt, ref gr, ref gt, ref gc, ref er, ref gk, true, false, y);
                            }
                            else
                            {
                                ExtendLineToChartBounds(ref ea, dt, ref gr, ref gt, ref gc, ref er, ref gk, false, true, y);
                            }
                        }
                        else if (dt.ExtendMode == 2)
                        {
                            ExtendLineToChartBounds(ref ea, dt, ref gr, ref gt, ref gc, ref er, ref gk, false, false, y);
                        }
                        else if (@al.X > @as.X || @is < 0)
                        {
                            ExtendLineToChartBounds(ref ea, dt, ref gr, ref gt, ref gc, ref er, ref gk, true, false, y);
                        }
                        else
                        {
                            ExtendLineToChartBounds(ref ea, dt, ref gr, ref gt, ref gc, ref er, ref gk, false, true, y);
                        }
                        // Fits the extended segment to the fork's geometry using the anchor, the
                        // midpoint and the median slope ct. This can move gr and gt.
                        AdjustPitchForkLine(e, ref al, ref cm, ct, dt, ref gr, ref gt);
                        // A vertical segment or a degenerate pitchfork can yield NaN or infinite
                        // coordinates. Such a line is skipped and the remaining lines are still
                        // tested.
                        if (Double.IsNaN(gr.X) || Double.IsNaN(gr.Y) || Double.IsNaN(gt.X) || Double.IsNaN(gt.Y)
                            || Double.IsInfinity(gr.X) || Double.IsInfinity(gr.Y) || Double.IsInfinity(gt.X) ||
                            Double.IsInfinity(gt.Y))
                        {
                            continue;
                        }
                        // The hit test uses the extension flags from GetLineExtensionFlags, not
                        // the pairs that were passed to ExtendLineToChartBounds.
                        bool ph = IsPointOnLine(gr, gt, new Point(a.X, a.Y), @if, @in);

                        if (ph)
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception eh)
            {
                // After logging, control falls through to the final return false, so an error
                // never counts as a click.
                GeneralExceptions.Log(GeneralEvents.Reference, this,
                    "Method: checkIsPitchForkClicked() :: Exception:" +
                    eh.Message + Environment.NewLine + eh.StackTrace);
            }
            return false;
        }

        /// <summary>
        /// Converts the fork's three handles into pixels: e gets the anchor, x and y get the other
        /// two handles, and al gets the midpoint of x and y. When the template name is empty, or an
        /// exception is logged, the outputs keep whatever the caller passed in.
        /// </summary>
        private void GetPitchForkChannelMidPoint(PitchFork a, ref PointF e, ref PointF x, ref PointF y, ref PointF al)
        {
            try
            {
                // The template name selects how X values are computed, and it is the panel used
                // for every Y conversion in both branches.
                string @as = GetToolTemplateName(a);
                if (@as.Length == 0)
                {
                    return;
                }
                float by = 0;
                float cm = 0;
                // The channel variant builds each X from the data index of the point's date plus a
                // per-handle offset (VChanelOffset, Chanelx1Offset, Chanelx2Offset).
                // GetDistanceFromDateWRTWidth then turns that into a pixel position.
                if (@as == "PitchForkChannel")
                {
                    by = GetDistanceFromDateWRTWidth(
                        AddDataIndex(
                            Convert.ToInt32(
                                a.x0), a.TemplateName) +
                        a.VChanelOffset);
                    cm = ChangeValueToPixelCoordinateCenter(a.y0, @as);
                    e = new PointF(by, cm);
                    by = GetDistanceFromDateWRTWidth(
                        AddDataIndex(
                            Convert.ToInt32(
                                a.x1), a.TemplateName1) +
                        a.Chanelx1Offset);
                    cm = ChangeValueToPixelCoordinateCenter(
                        a.y1, @as);
                    x = new PointF(by, cm);
                    by = GetDistanceFromDateWRTWidth(
                        AddDataIndex(
                            Convert.ToInt32(
                                a.x2), a.TemplateName2) +
                        a.Chanelx2Offset);
                    cm = ChangeValueToPixelCoordinateCenter(
                        a.y2, @as);
                    y = new PointF(by, cm);
                    by = (x.X + y.X)/2;
                    cm = (x.Y + y.Y)/2;
                    al = new PointF(by, cm);
                }
                else
                {
                    // Category charts map the anchor X with an empty template name, as for the
                    // other two points.
                    if (GraphKey.CurrGraphDataType == Constants.GraphDataType.category)
                    {
                        by = ChangeValueToPixelCoordinateCenter(Convert.ToInt32(a.x0),
                                                                string.Empty);
                    }
                    else
                    {
                        by = ChangeValueToPixelCoordinateCenter(Convert.ToInt32(a.x0),
                                                                a.TemplateName);
                    }
                    // Y values go through the tool's template name in both chart types; only the X
                    // mapping changes with the data type.
                    cm = ChangeValueToPixelCoordinateCenter(a.y0, @as);
                    e = new PointF(by, cm);
                    if (GraphKey.CurrGraphDataType == Constants.GraphDataType.category)
                    {
                        by = ChangeValueToPixelCoordinateCenter(Convert.ToInt32(a.x1),
                                                                string.Empty);
                    }
                    else
                    {
                        by = ChangeValueToPixelCoordinateCenter(Convert.ToInt32(a.x1),
                                                                a.TemplateName1);
                    }
                    cm = ChangeValueToPixelCoordinateCenter(a.y1, @as);
                    x = new PointF(by, cm);
                    if (GraphKey.CurrGraphDataType == Constants.GraphDataType.category)
                    {
                        by = ChangeValueToPixelCoordinateCenter(Convert.ToInt32(a.x2),
                                                                string.Empty);
                    }
                    else
                    {
                        by = ChangeValueToPixelCoordinateCenter(Convert.ToInt32(a.x2),
                                                                a.TemplateName2);
                    }
                    cm = ChangeValueToPixelCoordinateCenter(a.y2, @as);
                    y = new PointF(by, cm);
                    by = (x.X + y.X)/2;
                    cm = (x.Y + y.Y)/2;
                    al = new PointF(by, cm);
                }
            }
            catch (Exception cx)
            {
                GeneralExceptions.Log(GeneralEvents.Reference, this,
                    "Method: GetPitchForkChannelMidPoint() :: Exception:" +
                    cx.Message + Environment.NewLine + cx.StackTrace);
            }
        }

        /// <summary>
        /// Linear interpolation between a and e. A factor of 0 returns a, 1 returns e, and values
        /// outside 0..1 extrapolate. Example: a=(0,0), e=(10,20), x=0.25 gives (2.5,5).
        /// </summary>
        private static PointF InterpolatePoint(PointF a, PointF e, float x)
        {
            float cx = (1f - x)*a.X + x*e.X;
            float y = (1f - x)*a.Y + x*e.Y;
            return new PointF(cx, y);
        }

        /// <summary>
        /// Method to display the distanct between the two points selected by the user on the chart
        /// </summary>
        /// <param name="e"></param>
        private void DistanceMeasure(MouseEventArgs e)
        {
            Pen lRedPen = null;
            Graphics G = null;
            try
            {
                // namev is the key of the current panel in graphInstContainer. The mouse-down
                // state, the data rectangle and the coefficients are all read from that panel.
                string namev = MainContainer.GetCurrentInstrumentAndTemplateName(this);
                // The overlay is drawn only in margin mode and only when Control is the sole
                // modifier. The equality test fails for Control+Shift or Control+Alt.
                if (IsMargin)
                {
                    if (System.Windows.Input.Keyboard.Modifiers == System.Windows.Input.ModifierKeys.Control)
                    {
                        // Invalidate only queues a repaint. The lines below are drawn straight
                        // onto the control through CreateGraphics, outside the paint cycle, so the
                        // next paint clears the previous overlay.
                        Invalidate();

                        // avu takes the current mouse point. It is one end of the measurement; the
                        // stored avt point is the other.
                        avu = new Point(e.X, e.Y);
                        G = CreateGraphics();
                        bool am = graphInstContainer[namev].isMouseDown;
                        // The pen and the Graphics are created here and released in the finally
                        // block, even when drawing throws.
                        lRedPen = new Pen(Color.FromArgb(Color.Goldenrod.ToArgb()));

                        Rectangle al = graphInstContainer[namev].dataDisplayRectangle;
                        // Right of the data rectangle and above its bottom is the value-axis
                        // margin. There the two levels are marked with 50-pixel ticks ending at
                        // the control's right edge and labelled at Width - 50, without a connector
                        // or difference.
                        if (al.Right < e.X &&
                            graphInstContainer[namev].dataDisplayRectangle.Bottom > e.Y)
                        {
                            if (am == true)
                            {
                                float dmargin1 = graphInstContainer[namev].CoeffB;
                                if (Convert.ToDouble(dmargin1.ToString()) >= 1 &&
                                    Convert.ToDouble(graphInstContainer[namev].CoeffA.ToString()) >= 1)
                                {
                                    G.DrawLine(lRedPen, (int)Width, avt.Y, ((int)Width - 50), avt.Y);
                                    // Converts the avt row back into a value on this panel's scale
                                    // and prints it with invariant-culture formatting, so the
                                    // decimal separator is always a dot.
                                    double dmargin11 = ChangePixelCoordinateToValue(avt.Y, namev);
                                    if (iscurrency)
                                    {
                                        G.DrawString(dmargin11.ToString(CultureInfo.InvariantCulture.NumberFormat),
                                                     avv, avw, Width - 50, avt.Y);
                                    }
                                    else
                                    {
                                        G.DrawString(dmargin11.ToString(CultureInfo.InvariantCulture.NumberFormat),
                                                     avv, avw, Width - 50, avt.Y);
                                    }

                                    G.DrawLine(lRedPen, (int)Width, avu.Y, ((int)Width - 50), avu.Y);
                                    double dmargin111 = ChangePixelCoordinateToValue(e.Y, namev);
                                    if (iscurrency)
                                    {
                                        G.DrawString(dmargin111.ToString(CultureInfo.InvariantCulture.NumberFormat),
                                                     avv, avw, Width - 50, avu.Y);
                                    }
                                    else
                                    {
                                        G.DrawString(dmargin111.ToString(CultureInfo.InvariantCulture.NumberFormat),
                                                     avv, avw, Width - 50, avu.Y);
                                    }
                                }
                            }
                            else
                            {
                                G.DrawLine(lRedPen, (int)Width, avt.Y, ((int)Width - 50), avt.Y);
                                double dmargin1 = ChangePixelCoordinateToValue(avt.Y, namev);
                                if (iscurrency)
                                {
                                    G.DrawString(dmargin1.ToString(CultureInfo.InvariantCulture.NumberFormat),
                                                 avv, avw, Width - 50, avt.Y);
                                }
                                else
                                {
                                    G.DrawString(dmargin1.ToString(CultureInfo.InvariantCulture.NumberFormat),
                                                 avv, avw, Width - 50, avt.Y);
                                }

                                G.DrawLine(lRedPen, (int)Width, avu.Y, ((int)Width - 50), avu.Y);
                                double dmargin11 = ChangePixelCoordinateToValue(e.Y, namev);
                                if (iscurrency)
                                {
                                    G.DrawString(dmargin11.ToString(CultureInfo.InvariantCulture.NumberFormat),
                                                 avv, avw, Width - 50, avu.Y);
                                }
                                else
                                {
                                    G.DrawString(dmargin11.ToString(CultureInfo.InvariantCulture.NumberFormat),
                                                 avv, avw, Width - 50, avu.Y);
                                }
                            }
                        }
                        else if (al.Contains(e.X, e.Y))
                        {
                            if (am == true)
                            {
                                float dmargin1 = graphInstContainer[namev].CoeffB;
                                if (Convert.ToDouble(dmargin1.ToString()) >= 1 &&
                                    Convert.ToDouble(graphInstContainer[namev].CoeffA.ToString()) >= 1)
                                {
                                    G.DrawLine(lRedPen, avt.X + 25, avt.Y,
                                               avt.X - 25, avt.Y);
                                    double dmargin11 = ChangePixelCoordinateToValue(avt.Y, namev);
                                    if (iscurrency)
                                    {
                                        G.DrawString(dmargin11.ToString(CultureInfo.InvariantCulture.NumberFormat),
                                                     avv, avw, avt.X, avt.Y);
                                    }
                                    else
                                    {
                                        G.DrawString(dmargin11.ToString(CultureInfo.InvariantCulture.NumberFormat),
                                                     avv, avw, avt.X, avt.Y);
                                    }

                                    G.DrawLine(lRedPen, avt.X + 25, avu.Y,
                                               avt.X - 25, avu.Y);
                                    double dmargin111 = ChangePixelCoordinateToValue(e.Y, namev);
                                    if (iscurrency)
                                    {
                                        G.DrawString(dmargin111.ToString(CultureInfo.InvariantCulture.NumberFormat),
                                                     avv, avw, avt.X, avu.Y);
                                    }
                                    else
                                    {
                                        G.DrawString(dmargin111.ToString(CultureInfo.InvariantCulture.NumberFormat),
                                                     avv, avw, avt.X, avu.Y);
                                    }

                                    G.DrawLine(lRedPen, avt.X, avt.Y, avt.X,
                                               avu.Y);
                                    // The difference is the value at the mouse row minus the value
                                    // at the avt row. Example: avt maps to 102.5 and the mouse to
                                    // 100, so the label reads -2.5.
                                    double dmargin = dmargin111 - dmargin11;
                                    if (iscurrency)
                                    {
                                        G.DrawString(dmargin.ToString(CultureInfo.InvariantCulture.NumberFormat),
                                                     avv, avw, avt.X,
                                                     (avu.Y +
                                                      avt.Y)/2);
                                    }
                                    else
                                    {
                                        G.DrawString(dmargin.ToString(CultureInfo.InvariantCulture.NumberFormat),
                                                     avv, avw, avt.X,
                                                     (avu.Y +
                                                      avt.Y)/2);
                                    }
                                }
                            }
                            else
                            {
                                G.DrawLine(lRedPen, avt.X + 25, avt.Y,
                                           avt.X - 25, avt.Y);
                                double dmargin1 = ChangePixelCoordinateToValue(avt.Y, namev);
                                if (iscurrency)
                                {
                                    G.DrawString(dmargin1.ToString(CultureInfo.InvariantCulture.NumberFormat),
                                                 avv, avw, avt.X, avt.Y);
                                }
                                else
                                {
                                    G.DrawString(dmargin1.ToString(CultureInfo.InvariantCulture.NumberFormat),
                                                 avv, avw, avt.X, avt.Y);
                                }

                                G.DrawLine(lRedPen, avt.X + 25, avu.Y,
                                           avt.X - 25, avu.Y);
                                double dmargin11 = ChangePixelCoordinateToValue(e.Y, namev);
                                if (iscurrency)
                                {
                                    G.DrawString(dmargin11.ToString(CultureInfo.InvariantCulture.NumberFormat),
                                                 avv, avw, avt.X, avu.Y);
                                }
                                else
                                {
                                    G.DrawString(dmargin11.ToString(CultureInfo.InvariantCulture.NumberFormat),
                                                 avv, avw, avt.X, avu.Y);
                                }

                                G.DrawLine(lRedPen, avt.X, avt.Y, avt.X,
                                           avu.Y);
                                // Same difference as in the mouse-down case: mouse value minus avt
                                // value.
                                double dmargin = dmargin11 - dmargin1;
                                if (iscurrency)
                                {
                                    G.DrawString(dmargin.ToString(CultureInfo.InvariantCulture.NumberFormat),
                                                 avv, avw, avt.X,
                                                 (avu.Y +
                                                  avt.Y)/2);
                                }
                                else
                                {
                                    G.DrawString(dmargin.ToString(CultureInfo.InvariantCulture.NumberFormat),
                                                 avv, avw, avt.X,
                                                 (avu.Y +
                                                  avt.Y)/2);
                                }
                            }
                        }
                    }
                }

                // Reaching here means either nothing was drawn because a condition failed, or the
                // overlay is complete.
                return;
            }
            catch (Exception lEx)
            {
                GeneralExceptions.Log(GeneralEvents.Reference, this,
                                      "Method: DistanceMeasure() :: Exception:" + lEx.Message +
                                      Environment.NewLine + lEx.StackTrace);
                return;
            }
            finally
            {
                // Both resources are disposed on every path, including the logged-exception path.
                if (lRedPen != null) lRedPen.Dispose();
                if (G != null) G.Dispose();
            }
        }

        /// <summary>
        /// Sets the cursor while hovering: SizeNS on a height line, Cross within one pixel of a
        /// panel's bottom edge, and Default otherwise. The fields bef and ath are updated to match.
        /// </summary>
        private void MouseHoverOverGraph(MouseEventArgs e, float mHoverXPos, int mHoverYPos)
        {
            try
            {
                // Nothing is done while isOnZoneBorder is set, so the cursor stays as it is.
                if (!isOnZoneBorder)
                {
                    // Starts Y-axis sizing when the mouse is on either height line. The loop below
                    // still runs afterwards and may change the cursor again.
                    if (SelectedGraphDesigner.IsOnHeightLine(ChartUtility.UpperHeightLine) ||
                        SelectedGraphDesigner.IsOnHeightLine(ChartUtility.LowerHeightLine))
                    {
                        ChangeCursor(Cursors.SizeNS);
                        SelectedGraphDesigner.StartYAxisSizing();
                    }
                    foreach (GraphDesigner Gd in graphInstContainer.Values)
                    {
                        string names = GetInstrumentFullNameFromCurrentTab(Gd.InstrumentName);
                        // The bottom edge of each panel's data rectangle is the hover target. For
                        // the current panel it is moved down by BidPanelHeight so the border sits
                        // below the bid panel.
                        int mGdAddBaseYValue = Gd.dataDisplayRectangle.Bottom;
                        if (names == MainContainer.GetCurrentInstrumentAndTemplateName(this) ||
                            MainContainer.GetCurrentInstrumentAndTemplateName(Gd) ==
                            MainContainer.GetCurrentInstrumentAndTemplateName(this))
                        {
                            mGdAddBaseYValue = mGdAddBaseYValue + BidPanelHeight;
                        }
                        // Designers whose OrderKey equals mHoverXPos are skipped. When mHoverYPos
                        // is 1, every designer is skipped and the cursor is left unchanged.
                        if (Gd.OrderKey != mHoverXPos && mHoverYPos != 1)
                        {
                            if (ath)
                            {
                                // The hit band is three pixels tall. Example: a bottom edge at 300
                                // matches e.Y from 299 to 301.
                                if (mGdAddBaseYValue <= e.Y + 1 && mGdAddBaseYValue >= e.Y - 1)
                                {
                                    ChangeCursor(Cursors.Cross);
                                    bef = true;
                                    break;
                                }
                                // With ath set, a miss moves on to the next designer without
                                // resetting the cursor or the flags.
                                continue;
                            }
                            else
                            {
                                if (mGdAddBaseYValue <= e.Y + 1 && mGdAddBaseYValue >= e.Y - 1)
                                {
                                    // Without ath, a hit on a designer whose OrderKey is 0 is not
                                    // accepted and falls through to the reset below.
                                    if (Gd.OrderKey != 0)
                                    {
                                        ChangeCursor(Cursors.Cross);
                                        bef = true;
                                        break;
                                    }
                                }
                            }
                            // Each non-matching designer resets the cursor and clears bef and ath.
                            // A later designer in the loop can still set Cross again.
                            ChangeCursor(Cursors.Default);
                            bef = false;
                            ath = false;
                        }
                    }
                }
            }
            catch (Exception lEx)
            {
                GeneralExceptions.Log(GeneralEvents.Reference, this,
                                      "Method: MouseHoverOverGraph() :: Exception:" + lEx.StackTrace +
                                      "==New System.Diagnostics.StackTrace().ToString()=" + lEx.ToString());
            }
        }

        /// <summary>
        /// Clears the chart's news symbols and rebuilds them from the main designer's LstAllNews.
        /// Company-result items get one symbol each; all other news gets one symbol per group.
        /// Exceptions are logged, and symbols added before the failure stay on the chart.
        /// </summary>
        public void AddLstNewsSymbolForCurrentInterval()
        {
            int companyCount = lstTools.Count(o => o.ToolName == "CompanyResults");
            try
            {
                // The loop body runs exactly once and ends at the break below.
                while (true)
                {
                    // The branch is chosen by the ChartNewsType of this freshly constructed
                    // symbol.
                    NewsSymbol lNewsSymbol = new NewsSymbol();
                    // Existing symbols are removed first so that repeated calls do not stack
                    // duplicates.
                    ClearNewsSymbolsFromChart();
                    if (lNewsSymbol.ChartNewsType == Constants.NewsTypes.CompanyResults)
                    {
                        foreach (
                            ChartNewsAndEvents lCne in
                                graphInstContainer[ProjectConstant.MAIN_GRAPH_DESIGNER_KEY].LstAllNews)
                        {
                            // A match needs the same instrument and date as lNewsSymbol and the
                            // CompanyResults type. Because lNewsSymbol is replaced on each match,
                            // later items are compared against the last created symbol.
                            if (lNewsSymbol.ChartInstrument == lCne.ChartInstrument &&
                                lNewsSymbol.ChartDate == lCne.ChartDate &&
                                lCne.ChartNewsType == Constants.NewsTypes.CompanyResults
                                )
                            {
                                lNewsSymbol = ChartUtility.GetNewsInstance(MainContainer.DocumentTitle,
                                                                           MainContainer.Instrument,
                                                                           lCne.ApplicationId,
                                                                           lCne.OrderKey, lCne.Interval,
                                                                           lCne.InstrumentName,
                                                                           lCne.ChartData,
                                                                           lCne.ChartNewsType,
                                                                           MainContainer.GetCurrentInstrumentAndTemplateName(
                                                                               this));
                                lNewsSymbol.LstNews.Add(lCne);
                                lNewsSymbol.SetNewsImage();
                                AddNewsSymbolOnToChart(lNewsSymbol);
                            }
                        }
                    }
                    else
                    {
                        // Groups all news by the pair ApplicationId and ChartNewsType. Anonymous
                        // types compare by value, so items sharing both fields land in one group.
                        var lstGroupCne =
                            from type in graphInstContainer[ProjectConstant.MAIN_GRAPH_DESIGNER_KEY].LstAllNews
                            group type by
                                new
                                    {
                                        type.ApplicationId,
                                        type.ChartNewsType
                                    }
                            into categoryGroup
                            select categoryGroup;
                        foreach (var groupByType in lstGroupCne)
                        {
                            // GroupBy never yields an empty group, so ElementAt(0) is always
                            // present. Its fields seed the symbol for the whole group.
                            ChartNewsAndEvents anyChartNewsAndEventsForType = groupByType.ElementAt(0);
                            NewsSymbol mNewsSignal = new NewsSymbol();
                            // Groups with ApplicationId 0 get no symbol at all.
                            if (anyChartNewsAndEventsForType.ApplicationId != 0)
                            {
                                mNewsSignal = ChartUtility.GetNewsInstance(MainContainer.DocumentTitle,
                                                                           MainContainer.Instrument,
                                                                           anyChartNewsAndEventsForType.
                                                                               ApplicationId,
                                                                           anyChartNewsAndEventsForType.OrderKey,
                                                                           anyChartNewsAndEventsForType.Interval,
                                                                           anyChartNewsAndEventsForType.
                                                                               InstrumentName,
                                                                           anyChartNewsAndEventsForType.ChartData,
                                                                           anyChartNewsAndEventsForType.ChartNewsType,
                                                                           MainContainer.GetCurrentInstrumentAndTemplateName(
                                                                               this));
                                foreach (ChartNewsAndEvents lChartNewsAndEvents in groupByType)
                                {
                                    mNewsSignal.LstNews.Add(lChartNewsAndEvents);
                                }
                                // ChartData is taken from ChartBaseData at position NewsCount.
                                // When that position is past the end, the last element is used,
                                // except for company results. Example: with 3 base values and
                                // NewsCount 5, a non-company symbol uses the third value.
                                if (ChartBaseData.Count() > 0)
                                {
                                    if (mNewsSignal.NewsCount < ChartBaseData.Count())
                                    {
                                        mNewsSignal.ChartData = Convert.ToDouble(ChartBaseData[mNewsSignal.NewsCount]);
                                    }
                                    else if (mNewsSignal.ChartNewsType != Constants.NewsTypes.CompanyResults)
                                    {
                                        mNewsSignal.ChartData =
                                            Convert.ToDouble(ChartBaseData.Last());
                                    }
                                }
                                AddNewsSymbolOnToChart(mNewsSignal);
                            }
                        }
                    }
                    break;
                }
            }
            catch (ArgumentOutOfRangeException lAOut)
            {
                GeneralExceptions.Log(GeneralEvents.Reference, this,
                                      "Method: AddLstNewsSymbolForCurrentInterval() :: Exception:" +
                                      lAOut.Message + Environment.NewLine + lAOut.StackTrace);
            }
            catch (Exception lEx)
            {
                GeneralExceptions.Log(GeneralEvents.Reference, this,
                                      "Method: AddLstNewsSymbolForCurrentInterval() :: Exception:" +
                                      lEx.Message + Environment.NewLine + lEx.StackTrace);
            }
        }

        /// <summary>
        /// Gives each news item in the main designer a DateCategory index from its OrderKey. The
        /// checks run in a fixed order, and a later match overwrites an earlier index.
        /// </summary>
        public void GetNewsIndexForCurrentInterval()
        {
            try
            {
                foreach (
                    ChartNewsAndEvents CNE in
                        graphInstContainer[ProjectConstant.MAIN_GRAPH_DESIGNER_KEY].LstAllNews)
                {
                    // Category charts look up the index with an empty template name; other charts
                    // use the item's Interval.
                    if (MainContainer.CurrGraphDataType == Constants.GraphDataType.category)
                    {
                        DateCategory lCounter2 =
                            AddDataIndex(CNE.OrderKey, "");
                        CNE.Index = lCounter2;
                    }
                    else
                    {
                        DateCategory lCounter2 =
                            AddDataIndex(CNE.OrderKey, CNE.Interval);
                        CNE.Index = lCounter2;
                    }
                    // A news item dated on a non-trading day is moved to the previous trading day.
                    // That date is looked up with an empty template name.
                    if (ChartUtility.IsNonTradingDay(CNE.ChartInstrument, CNE.OrderKey))
                    {
                        int lValue;
                        DateTime Date2 = ChartUtility.GetPreviousTradingDay(CNE.ChartInstrument, CNE.OrderKey);
                        // The date string in GRAPH_DATE_FORMAT must be all digits for
                        // Convert.ToInt32 to succeed. A FormatException ends the loop through the
                        // catch, leaving the remaining items with their old index.
                        lValue = Convert.ToInt32(Date2.ToString(ProjectConstant.GRAPH_DATE_FORMAT));
                        DateCategory lCounter31 =
                            AddDataIndex(lValue, "");
                        CNE.Index = lCounter31;
                    }
                    // This check runs last and wins. An item with ApplicationId 0 always ends with
                    // AddDataIndex(OrderKey, ""), even if it was moved off a non-trading day
                    // above.
                    if (CNE.ApplicationId == 0)
                    {
                        DateCategory lCounter31 =
                            AddDataIndex(CNE.OrderKey, "");
                        CNE.Index = lCounter31;
                    }
                }
            }
            catch (Exception lEx)
            {
                // The exception is logged and not rethrown. Items processed before the failure
                // keep their new index.
                GeneralExceptions.Log(GeneralEvents.Reference, this,
                                      "Method: GetNewsIndexForCurrentInterval() :: Exception:" +
                                      lEx.Message + Environment.NewLine + lEx.StackTrace);
            }
        }
    }
}
