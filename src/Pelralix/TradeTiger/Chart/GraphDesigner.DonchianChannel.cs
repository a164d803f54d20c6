/*
 * Draws the three lines of a Donchian channel onto a chart surface for the GraphDesigner partial
 * class, reading shared layout fields (price scale, minimum price, graph and clipping rectangles)
 * and the graphData series. DrawDonchain makes one pass per line, in upper, lower, center order,
 * turning each data point in range into an x slot and a y pixel and joining it to the previous
 * point with a one-pixel pen. Segments are clipped vertically between the caption strip's bottom
 * and the client area's bottom, and are not drawn once x reaches the drawing area's right edge.
 * Errors go to GraphError.SendError rather than being thrown, per point inside the loop and for
 * the whole call outside it.
 */
using System;
using System.Xml.Serialization;
using System.Drawing;
using System.Collections.Generic;

using Pelralix.TradeTiger.Tools;

using Pelralix.TradeTiger.Indicators;

using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;
using System.Windows.Forms;

using System.Linq;

namespace Pelralix.TradeTiger.Chart
{
    #region GraphDesigner
    public partial class GraphDesigner : IDisposable
    { 
        #region DrawDonchain

        /// <summary>
        /// The caller must have laid out the chart first, because scale, origin and clipping bounds
        /// all come from fields rather than parameters. objDonchain supplies the three line colors,
        /// whose Name strings also label each pass, and the Shadding flag. If two line colors share
        /// a Name, the name checks below cannot tell those passes apart.
        /// </summary>
        private void DrawDonchain(Graphics objGraphics, DonchianChannel objDonchain)
        {
            try
            {
                // These lists collect segment endpoints for the upper and lower lines when
                // Shadding is on. They span all three passes, and the center line never adds to
                // them.
                List<PointF> _upperShadowPoints;
                List<PointF> _lowerShadowPoints;
                float minValue;
                float y;
                float recPerHeight;

                float nLeft;
                float nPrevTop;
                float nprevLeft;
                _upperShadowPoints = new List<PointF>();
                _lowerShadowPoints = new List<PointF>();
                // The pens follow the same order as the foreach array below. _penindex starts at
                // -1 and is incremented at the top of each pass, so it picks 0 for upper, 1 for
                // lower and 2 for center.
                List<Pen> _pen = new List<Pen>();
                int _penindex = -1;

                _pen.Add(new Pen(objDonchain.UpperlineProp, 1));
                _pen.Add(new Pen(objDonchain.LowerlineProp, 1));
                _pen.Add(new Pen(objDonchain.CenterlineProp, 1));               

                float nItemWidth;

                // These are local copies of the slot width, the pixels per price unit and the
                // price at the graph's bottom edge. Together they map a data point to pixel
                // coordinates.
                nItemWidth = nRectPerWidth;
                recPerHeight = nRectPerHeight;
                minValue = MinPrice;

                nLeft = GraphLeft;
                nprevLeft = nLeft;
                // NaN as the previous top means there is no point yet. Every comparison with NaN
                // is false, so the first point of a line draws nothing and only becomes the start
                // of the next segment.
                y = float.NaN;
                nPrevTop = y;

                // The previous point (nprevLeft, nPrevTop) is declared outside this loop and is
                // reset at the start of each line, together with n.
                foreach (string DonchainLine in new string[] { objDonchain.UpperlineProp.Name, objDonchain.LowerlineProp.Name, objDonchain.CenterlineProp.Name })
                {
                    _penindex++;
                    int n = 0;
                    nprevLeft = GraphLeft;
                    nPrevTop = float.NaN;

                    // Only items whose selectedIndex runs from StartIndex through EndIndex + 1 are
                    // drawn, so one item past EndIndex is included. FindAll builds a new list, so
                    // n counts positions in that filtered list, not selectedIndex. The same
                    // filtered series is walked on each of the three passes.
                    graphData.FindAll(delegate(ResultData r)
                    {
                        return (r.selectedIndex >= graphData.StartIndex & r.selectedIndex <= graphData.EndIndex + 1);
                    }).ForEach(delegate(ResultData s)
                    {
                        try
                        {
                            // The value passes through decimal and double, then its string form is
                            // parsed to float, and MinPrice is treated the same way. A value
                            // outside decimal's range makes Convert.ToDecimal throw
                            // OverflowException, which the handler below catches.
                            double value = Convert.ToDouble(Convert.ToDecimal(s.Value));
                            float price;
                            // Price is the pixel height above the bottom edge. For example, value
                            // 110, MinPrice 100 and recPerHeight 5 give 50, and with GraphTop 20
                            // and GraphHeight 200 the y below is 20 + 200 - 50 = 170. A zero
                            // difference takes the else branch and yields 0, the same result the
                            // product would give.
                            if (float.Parse(value.ToString()) - Convert.ToSingle(minValue.ToString()) != 0f)
                            {
                                price = (float.Parse(value.ToString()) - Convert.ToSingle(minValue.ToString())) * recPerHeight;
                            }
                            else
                            {
                                price = 0f;
                            }
                            y = GraphTop + GraphHeight - price;

                            // A NaN y skips the point without touching the previous point, but n
                            // still advances below.
                            if (!float.IsNaN(y))
                            {
                                // This centers the point in its slot: slot n starts at GraphLeft +
                                // n * nItemWidth and is shifted back half a slot. For example,
                                // GraphLeft 50, width 10 and n 3 give 75.
                                nLeft = GraphLeft + n * nItemWidth - nItemWidth / 2f;

                                // Screen y grows downward, so the point counts as inside only when
                                // strictly below the caption strip's bottom and strictly above the
                                // client area's bottom.
                                if ((y > recCaptionCross.Bottom) & (y < recClientArea.Bottom))
                                {
                                    // When both ends are inside, the segment is drawn unchanged. A
                                    // NaN previous top fails all three tests in this chain, which
                                    // is how the first point of a pass is skipped.
                                    if ((nPrevTop > recCaptionCross.Bottom) & (nPrevTop < recClientArea.Bottom))
                                    {
                                        // x only grows with n, so once a point reaches the right
                                        // edge no later segment in this pass is drawn, though the
                                        // loop still walks the remaining items.
                                        if (nLeft < DrawingArea.Right)
                                        {
                                            // This holds for whichever line the current pass
                                            // draws, so the pen at _penindex always matches the
                                            // line.
                                            if (((objDonchain.UpperlineProp != null) && (DonchainLine == objDonchain.UpperlineProp.Name)) ||
                                                 (objDonchain.CenterlineProp != null) && (DonchainLine == objDonchain.CenterlineProp.Name) ||
                                                 (objDonchain.LowerlineProp != null) && (DonchainLine == objDonchain.LowerlineProp.Name))
                                                objGraphics.DrawLine(_pen[_penindex], nprevLeft, nPrevTop, nLeft, y);

                                            // With Shadding on, each drawn upper or lower segment
                                            // adds both of its endpoints. The lists therefore hold
                                            // consecutive pairs rather than a continuous polyline.
                                            if (objDonchain.Shadding && (objDonchain.UpperlineProp.Name == DonchainLine))
                                            {
                                                _upperShadowPoints.Add(new PointF(nprevLeft, nPrevTop));
                                                _upperShadowPoints.Add(new PointF(nLeft, y));
                                            }

                                            else if (objDonchain.Shadding && (objDonchain.LowerlineProp.Name == DonchainLine))
                                            {
                                                _lowerShadowPoints.Add(new PointF(nprevLeft, nPrevTop));
                                                _lowerShadowPoints.Add(new PointF(nLeft, y));

                                            }
                                        }
                                    }
                                    else if (nPrevTop < recCaptionCross.Bottom)  // previous value lies above the drawing area
                                    {
                                        // The previous end is pulled down to the top bound so the
                                        // segment enters from the edge. This clamped value is used
                                        // for the drawn line and for the shadow pair.
                                        nPrevTop = recCaptionCross.Bottom;

                                        if (nLeft < DrawingArea.Right)
                                        {
                                            if (((objDonchain.UpperlineProp != null) && (DonchainLine == objDonchain.UpperlineProp.Name)) ||
                                                (objDonchain.CenterlineProp != null) && (DonchainLine == objDonchain.CenterlineProp.Name) ||
                                                (objDonchain.LowerlineProp != null) && (DonchainLine == objDonchain.LowerlineProp.Name))
                                                objGraphics.DrawLine(_pen[_penindex], nprevLeft, nPrevTop, nLeft, y);

                                            if (objDonchain.Shadding && (objDonchain.UpperlineProp.Name == DonchainLine))
                                            {
                                                _upperShadowPoints.Add(new PointF(nprevLeft, nPrevTop));
                                                _upperShadowPoints.Add(new PointF(nLeft, y));
                                            }
                                            else if (objDonchain.Shadding && (objDonchain.LowerlineProp.Name == DonchainLine))
                                            {
                                                _lowerShadowPoints.Add(new PointF(nprevLeft, nPrevTop));
                                                _lowerShadowPoints.Add(new PointF(nLeft, y));
                                            }
                                        }
                                    }
                                    else if (nPrevTop > recClientArea.Bottom)
                                    {
                                        // This mirrors the case above: a previous point below the
                                        // client area is raised to the bottom bound before
                                        // drawing.
                                        nPrevTop = recClientArea.Bottom;

                                        if (nLeft < DrawingArea.Right)
                                        {
                                            if (((objDonchain.UpperlineProp != null) && (DonchainLine == objDonchain.UpperlineProp.Name)) ||
                                                (objDonchain.CenterlineProp != null) && (DonchainLine == objDonchain.CenterlineProp.Name) ||
                                                (objDonchain.LowerlineProp != null) && (DonchainLine == objDonchain.LowerlineProp.Name))
                                                objGraphics.DrawLine(_pen[_penindex], nprevLeft, nPrevTop, nLeft, y);

                                            if (objDonchain.Shadding && (objDonchain.UpperlineProp.Name == DonchainLine))
                                            {
                                                _upperShadowPoints.Add(new PointF(nprevLeft, nPrevTop));
                                                _upperShadowPoints.Add(new PointF(nLeft, y));
                                            }
                                            else if (objDonchain.Shadding && (objDonchain.LowerlineProp.Name == DonchainLine))
                                            {
                                                _lowerShadowPoints.Add(new PointF(nprevLeft, nPrevTop));
                                                _lowerShadowPoints.Add(new PointF(nLeft, y));
                                            }
                                        }
                                    }

                                    // The stored previous point is the current y, which lies
                                    // inside the bounds. The clamping above changes only the start
                                    // of the segment just drawn.
                                    nprevLeft = nLeft;
                                    nPrevTop = y;
                                }
                                else
                                {
                                    // The current point is outside, or exactly on a bound. A
                                    // segment is drawn only when the line leaves the area, that
                                    // is, when the previous point was on the inside side of the
                                    // bound being crossed, and its end is clamped to that bound.
                                    // Two consecutive points outside on the same side draw
                                    // nothing.
                                    if (y > recClientArea.Bottom)
                                    {
                                        // With no previous point (NaN) this test is false, so a
                                        // first point below the area draws nothing.
                                        if (nPrevTop <= recClientArea.Bottom)
                                        {
                                            if (nLeft < DrawingArea.Right)
                                            {
                                                if (((objDonchain.UpperlineProp != null) && (DonchainLine == objDonchain.UpperlineProp.Name)) ||
                                                        (objDonchain.CenterlineProp != null) && (DonchainLine == objDonchain.CenterlineProp.Name) ||
                                                        (objDonchain.LowerlineProp != null) && (DonchainLine == objDonchain.LowerlineProp.Name))
                                                    objGraphics.DrawLine(_pen[_penindex], nprevLeft, nPrevTop, nLeft, recClientArea.Bottom);

                                                if (objDonchain.Shadding && (objDonchain.UpperlineProp.Name == DonchainLine))
                                                {
                                                    _upperShadowPoints.Add(new PointF(nprevLeft, nPrevTop));
                                                    _upperShadowPoints.Add(new PointF(nLeft, recClientArea.Bottom));
                                                }
                                                else if (objDonchain.Shadding && (objDonchain.LowerlineProp.Name == DonchainLine))
                                                {
                                                    _lowerShadowPoints.Add(new PointF(nprevLeft, nPrevTop));
                                                    _lowerShadowPoints.Add(new PointF(nLeft, recClientArea.Bottom));
                                                }
                                            }
                                        }
                                    }
                                    else if (y < recCaptionCross.Bottom)
                                    {
                                        // This mirrors the case above for a point above the
                                        // caption strip. The segment end is clamped to
                                        // recCaptionCross.Bottom.
                                        if (nPrevTop >= recCaptionCross.Bottom)
                                        {
                                            if (nLeft < DrawingArea.Right)
                                            {
                                                if (((objDonchain.UpperlineProp != null) && (DonchainLine == objDonchain.UpperlineProp.Name)) ||
                                                        (objDonchain.CenterlineProp != null) && (DonchainLine == objDonchain.CenterlineProp.Name) ||
                                                        (objDonchain.LowerlineProp != null) && (DonchainLine == objDonchain.LowerlineProp.Name))
                                                    objGraphics.DrawLine(_pen[_penindex], nprevLeft, nPrevTop, nLeft, recCaptionCross.Bottom);

                                                if (objDonchain.Shadding && (objDonchain.UpperlineProp.Name == DonchainLine))
                                                {
                                                    _upperShadowPoints.Add(new PointF(nprevLeft, nPrevTop));
                                                    _upperShadowPoints.Add(new PointF(nLeft, recCaptionCross.Bottom));
                                                }
                                                else if (objDonchain.Shadding && (objDonchain.LowerlineProp.Name == DonchainLine))
                                                {
                                                    _lowerShadowPoints.Add(new PointF(nprevLeft, nPrevTop));
                                                    _lowerShadowPoints.Add(new PointF(nLeft, recCaptionCross.Bottom));
                                                }
                                            }
                                        }
                                    }

                                    // The raw outside y is kept as the previous point so the next
                                    // inside point can tell which side the line re-enters from and
                                    // clamp its start to that bound.
                                    nprevLeft = nLeft;
                                    nPrevTop = y;
                                }
                            }

                            // The x slot advances once per point, also when handling the point
                            // raises an exception.
                            n++;
                        }

                        catch (OverflowException ex)
                        {

                            #region "Overflow exception error captured"
                            // The error is reported with this designer as sender and the graph
                            // name in the message, and ForEach continues with the next item.
                            GraphError.SendError(GeneralEvents.Reference, this,
                                                string.Concat(ex.Source, "Exception raised while Drawing Donchain Graph Name :'", this.name, ex.Message));
                            n++;
                            #endregion
                        }
                        catch (Exception ex)
                        {
                            // Any other failure on a point is reported the same way, and the pass
                            // goes on with the following item.
                            GraphError.SendError(GeneralEvents.Reference, this,
                                                string.Concat(ex.Source, "Exception raised while Drawing Donchain Graph Name :'", this.name, ex.Message));
                            n++;
                        }
                    });
                }
                // The pens are released only after all three passes, since each pass uses its own
                // index into the list.
                foreach (Pen p in _pen)
                    p.Dispose();
            }
            catch (OverflowException ex)
            {
                #region "Overflow exception error captured"
                // An exception that escapes the per-point handlers, for example while building
                // pens or filtering graphData, ends drawing for the whole channel. It is reported,
                // not rethrown.
                GraphError.SendError(GeneralEvents.Reference, this,
                                    string.Concat("Exception raised while Drawing Donchain", "Graph Name :'", this.name + "'" + ex.Message));
                #endregion
            }
            catch (Exception ex)
            {
                GraphError.SendError(GeneralEvents.Reference, this,
                                    string.Concat("Exception raised while Drawing Donchain", "Graph Name :'", this.name + "'" + ex.Message));
            }

        }
        #endregion
    }
    #endregion
}
