// Contains routines for drawing additional graphs on chart.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Linq;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Indicators;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphDesigner : IDisposable
    {
        #region Methods

        private sealed partial class TVF
        {
            /// <summary>The line being drawn: its pens, scale and previous point.</summary>
            internal LineGraphState bnu;
            /// <summary>The index of the bar the next value is drawn at.</summary>
            internal int bnt;

            /// <summary>
            /// Turns one result into a screen point and draws the segment to it from the previous
            /// point. The value's height within the MinValue to MaxValue range sets its Y. The
            /// segment is clipped to the band between recCaptionCross.Bottom and
            /// recClientArea.Bottom. Its pen shows whether the line rose or fell. The new point
            /// then becomes the previous one and bnt moves to the next bar.
            /// </summary>
            internal void DrawPoint(ResultData rd)
            {
                try
                {
                    // Designer and Graphics come through the shared context, so every point of one
                    // line is drawn on the same surface with the same margins.
                    GraphDesigner designer = bnu.Context.Designer;
                    Graphics g = bnu.Context.Graphics;
                    // Example: LeftMargin 40, bnt 3 and BarWidth 10 give 40 + 30 - 5 = 65, the
                    // middle of the slot that ends at 70.
                    bnu.XAxis = designer.LeftMargin + bnt * bnu.BarWidth - bnu.BarWidth / 2f;
                    // Going through decimal throws OverflowException for a value decimal cannot
                    // hold. That lands in the first catch, which skips everything below, so bnt is
                    // not incremented.
                    double value = Convert.ToDouble(Convert.ToDecimal(rd.Result));
                    float difference = Convert.ToSingle(value.ToString()) - Convert.ToSingle(bnu.MinValue.ToString());
                    // Scale is taken from the current range before the offset uses it.
                    bnu.Scale = (designer.ChartHeight - designer.recClientAreaLabel.Height) / (bnu.MaxValue - bnu.MinValue);
                    // A value exactly at the minimum gets offset 0 without touching Scale.
                    // Multiplying 0 by an infinite scale, which an empty range can give, would
                    // yield NaN.
                    float offset;
                    if (difference != 0f)
                    {
                        offset = difference * bnu.Scale;
                    }
                    else
                    {
                        offset = 0f;
                    }
                    // Screen Y grows downward, so the offset is subtracted. Example: TopMargin 20,
                    // TopBoardia 200, difference 5 and Scale 4 give offset 20 and Y 200.
                    bnu.YAxis = designer.TopMargin + designer.TopBoardia - offset;

                    // A smaller Y is higher on screen, so true marks a rising segment, drawn with
                    // pen 0. False marks a falling one, drawn with pen 1. An unchanged Y leaves
                    // the flag to ResolveLineFlag, which gets it by reference.
                    if (bnu.YAxis < bnu.PreviousY)
                    {
                        bnu.LineFlag = true;
                    }
                    else if (bnu.YAxis > bnu.PreviousY)
                    {
                        bnu.LineFlag = false;
                    }
                    else
                    {
                        designer.ResolveLineFlag(0, ref bnu.LineFlag);
                    }

                    // Both bounds are strict. A point lying exactly on recCaptionCross.Bottom or
                    // recClientArea.Bottom falls in none of the branches, and no segment ends
                    // there.
                    if (bnu.YAxis > designer.recCaptionCross.Bottom && bnu.YAxis < designer.recClientArea.Bottom)
                    {
                        if (bnu.PreviousY > designer.recCaptionCross.Bottom && bnu.PreviousY < designer.recClientArea.Bottom)
                        {
                            // Pins the new point to RecClientArea's edges before the segment is
                            // drawn.
                            if (bnu.YAxis > designer.RecClientArea.Bottom)
                            {
                                bnu.YAxis = designer.recClientArea.Bottom;
                            }
                            if (bnu.YAxis < designer.RecClientArea.Top)
                            {
                                bnu.YAxis = designer.recClientArea.Top;
                            }
                            // A flat segment running along the client area's top edge is not
                            // drawn. Nothing is drawn once X reaches the right edge.
                            if (!(bnu.PreviousY == bnu.YAxis && bnu.PreviousY == designer.RecClientArea.Top) && bnu.XAxis < designer.RecClientArea.Right)
                                g.DrawLine(Utilities.GetPenByIndex(bnu.Pens, bnu.LineFlag ? 0 : 1), bnu.PreviousX, bnu.PreviousY, bnu.XAxis, bnu.YAxis);
                        }
                        else if (bnu.PreviousY < designer.recCaptionCross.Bottom)
                        {
                            // The segment enters from above, so it starts on the band's top edge.
                            // The clamp lasts only for this segment, because PreviousY is
                            // overwritten after drawing.
                            bnu.PreviousY = designer.recCaptionCross.Bottom;
                            if (bnu.XAxis < designer.RecClientArea.Right)
                                g.DrawLine(Utilities.GetPenByIndex(bnu.Pens, bnu.LineFlag ? 0 : 1), bnu.PreviousX, bnu.PreviousY, bnu.XAxis, bnu.YAxis);
                        }
                        else if (bnu.PreviousY > designer.recClientArea.Bottom)
                        {
                            bnu.PreviousY = designer.recClientArea.Bottom;
                            if (bnu.XAxis < designer.RecClientArea.Right)
                                g.DrawLine(Utilities.GetPenByIndex(bnu.Pens, bnu.LineFlag ? 0 : 1), bnu.PreviousX, bnu.PreviousY, bnu.XAxis, bnu.YAxis);
                        }
                    }
                    else if (bnu.YAxis > designer.recClientArea.Bottom)
                    {
                        // The end of the segment is held at the bottom edge, but the unclamped Y
                        // is stored below. A later point that comes back into the band therefore
                        // takes the previous-below branch and starts on the bottom edge.
                        if (!(bnu.PreviousY > designer.recClientArea.Bottom) && bnu.XAxis < designer.RecClientArea.Right)
                            g.DrawLine(Utilities.GetPenByIndex(bnu.Pens, bnu.LineFlag ? 0 : 1), bnu.PreviousX, bnu.PreviousY, bnu.XAxis, designer.recClientArea.Bottom);
                    }
                    else if (bnu.YAxis < designer.recCaptionCross.Bottom)
                    {
                        // Matches the case above, mirrored: a run of points above the band draws
                        // only the first segment, the one that reaches the band's top edge.
                        if (!(bnu.PreviousY < designer.recCaptionCross.Bottom) && bnu.XAxis < designer.RecClientArea.Right)
                            g.DrawLine(Utilities.GetPenByIndex(bnu.Pens, bnu.LineFlag ? 0 : 1), bnu.PreviousX, bnu.PreviousY, bnu.XAxis, designer.recCaptionCross.Bottom);
                    }
                    // The previous point and the bar index advance whether or not anything was
                    // drawn. This keeps X in step with the bars.
                    bnu.PreviousX = bnu.XAxis;
                    bnu.PreviousY = bnu.YAxis;
                    bnt++;
                }
                catch (OverflowException exp)
                {
                    // The exception is logged and swallowed, so drawing goes on with the next
                    // result. The message joins the exception text, two separator characters, the
                    // chart name and the source.
                    GeneralLogs.LogSomethingAtErrorLoggingLevel(GeneralEvents.Reference, bnu.Context.Designer, exp.ToString() + Convert.ToChar(38) + Convert.ToChar(44) + bnu.Context.ChartName + exp.Source);
                }
                catch (Exception exp)
                {
                    GeneralLogs.LogSomethingAtErrorLoggingLevel(GeneralEvents.Reference, bnu.Context.Designer, exp.ToString() + Convert.ToChar(38) + Convert.ToChar(44) + bnu.Context.ChartName + exp.Source);
                }
            }
        }

        /// <summary>
        /// Draws a two-pen line graph point by point with the same clipping as TVF.DrawPoint. The
        /// range minimum comes from designer.MinY, and State.Scale must already be set, since it is
        /// not computed here.
        /// </summary>
        private sealed class LineGraphPainter
        {
            /// <summary>
            /// Bar position of the next point, starting wherever the caller sets it; each completed
            /// DrawPoint adds one.
            /// </summary>
            public int Index;
            public LineGraphState State;

            internal void DrawPoint(ResultData rd)
            {
                try
                {
                    GraphDesigner designer = State.Context.Designer;
                    Graphics g = State.Context.Graphics;
                    State.XAxis = designer.LeftMargin + Index * State.BarWidth - State.BarWidth / 2f;
                    // Takes rd.Result directly, with no decimal conversion, so a NaN result goes
                    // through as a NaN Y instead of raising an exception.
                    float difference = rd.Result - Convert.ToSingle(designer.MinY.ToString());
                    float offset;
                    if (difference != 0f)
                    {
                        offset = difference * State.Scale;
                    }
                    else
                    {
                        offset = 0f;
                    }
                    State.YAxis = designer.TopMargin + designer.TopBoardia - offset;

                    // While PreviousY is NaN, both comparisons fail, so the first point's flag is
                    // settled by ResolveLineFlag.
                    if (State.YAxis < State.PreviousY)
                    {
                        State.LineFlag = true;
                    }
                    else if (State.YAxis > State.PreviousY)
                    {
                        State.LineFlag = false;
                    }
                    else
                    {
                        designer.ResolveLineFlag(0, ref State.LineFlag);
                    }

                    if (State.YAxis > designer.recCaptionCross.Bottom && State.YAxis < designer.recClientArea.Bottom)
                    {
                        // With a NaN PreviousY, none of these three tests is true. The first
                        // in-band point draws nothing and only becomes the previous point.
                        if (State.PreviousY > designer.recCaptionCross.Bottom && State.PreviousY < designer.recClientArea.Bottom)
                        {
                            if (State.YAxis > designer.RecClientArea.Bottom)
                            {
                                State.YAxis = designer.recClientArea.Bottom;
                            }
                            if (State.YAxis < designer.RecClientArea.Top)
                            {
                                State.YAxis = designer.recClientArea.Top;
                            }
                            if (!(State.PreviousY == State.YAxis && State.PreviousY == designer.RecClientArea.Top) && State.XAxis < designer.RecClientArea.Right)
                                g.DrawLine(Utilities.GetPenByIndex(State.Pens, State.LineFlag ? 0 : 1), State.PreviousX, State.PreviousY, State.XAxis, State.YAxis);
                        }
                        else if (State.PreviousY < designer.recCaptionCross.Bottom)
                        {
                            State.PreviousY = designer.recCaptionCross.Bottom;
                            if (State.XAxis < designer.RecClientArea.Right)
                                g.DrawLine(Utilities.GetPenByIndex(State.Pens, State.LineFlag ? 0 : 1), State.PreviousX, State.PreviousY, State.XAxis, State.YAxis);
                        }
                        else if (State.PreviousY > designer.recClientArea.Bottom)
                        {
                            State.PreviousY = designer.recClientArea.Bottom;
                            if (State.XAxis < designer.RecClientArea.Right)
                                g.DrawLine(Utilities.GetPenByIndex(State.Pens, State.LineFlag ? 0 : 1), State.PreviousX, State.PreviousY, State.XAxis, State.YAxis);
                        }
                    }
                    else
                    {
                        // When no previous point exists yet and the new one is outside the band,
                        // returning here skips the bookkeeping below. Index and the previous point
                        // stay unchanged, so the next result is drawn at the same X.
                        if (float.IsNaN(State.PreviousY))
                        {
                            return;
                        }
                        if (State.YAxis > designer.recClientArea.Bottom)
                        {
                            if (!(State.PreviousY > designer.recClientArea.Bottom) && State.XAxis < designer.RecClientArea.Right)
                                g.DrawLine(Utilities.GetPenByIndex(State.Pens, State.LineFlag ? 0 : 1), State.PreviousX, State.PreviousY, State.XAxis, designer.recClientArea.Bottom);
                        }
                        else if (State.YAxis < designer.recCaptionCross.Bottom)
                        {
                            if (!(State.PreviousY < designer.recCaptionCross.Bottom) && State.XAxis < designer.RecClientArea.Right)
                                g.DrawLine(Utilities.GetPenByIndex(State.Pens, State.LineFlag ? 0 : 1), State.PreviousX, State.PreviousY, State.XAxis, designer.recCaptionCross.Bottom);
                        }
                    }
                    State.PreviousX = State.XAxis;
                    State.PreviousY = State.YAxis;
                    Index++;
                }
                catch (OverflowException exp)
                {
                    GeneralLogs.LogSomethingAtErrorLoggingLevel(GeneralEvents.Reference, State.Context.Designer, exp.ToString() + Convert.ToChar(38) + Convert.ToChar(44) + State.Context.ChartName + exp.Source);
                }
                catch (Exception exp)
                {
                    GeneralLogs.LogSomethingAtErrorLoggingLevel(GeneralEvents.Reference, State.Context.Designer, exp.ToString() + Convert.ToChar(38) + Convert.ToChar(44) + State.Context.ChartName + exp.Source);
                }
            }

            /// <summary>
            /// Forwards to DrawPoint unchanged, so calling either one advances the same Index and
            /// State.
            /// </summary>
            internal void DrawNextPoint(ResultData rd)
            {
                DrawPoint(rd);
            }
        }

        /// <summary>
        /// Shared by the painters of one graph: the designer whose margins and rectangles set
        /// positions, and the Graphics they draw on.
        /// </summary>
        private sealed class AreaGraphContext
        {
            public GraphDesigner Designer;
            public Graphics Graphics;
            public Func<ResultData, bool> Filter;

            /// <summary>
            /// Both ends are inclusive and reach one record past EndRecord. Example: StartRecord 10
            /// and EndRecord 20 accept indexes 10 through 21.
            /// </summary>
            internal bool IsInRange(ResultData rd)
            {
                return rd.Index >= Designer.graphData.StartRecord && rd.Index <= Designer.graphData.EndRecord + 1;
            }
        }

        /// <summary>
        /// Drawing position of AreaGraphPainter: the current and previous point, the pixels per
        /// value unit, the bar width and its pens.
        /// </summary>
        private sealed class AreaGraphState
        {
            public float YAxis;
            public float Scale;
            public float XAxis;
            public float BarWidth;
            public float PreviousY;
            public List<Pen> Pens;
            public float PreviousX;
            public AreaGraphContext Context;
        }

        /// <summary>
        /// Drawing position of LineGraphPainter: AreaGraphState's fields and the direction of the
        /// last segment, which picks pen 0 (rising) or pen 1.
        /// </summary>
        private sealed class LineGraphState
        {
            public float YAxis;
            public float Scale;
            public float XAxis;
            public float BarWidth;
            public float PreviousY;
            public List<Pen> Pens;
            public float PreviousX;
            public bool LineFlag;
            public AreaGraphContext Context;
        }

        /// <summary>
        /// Draws an area graph's outline point by point with a single pen, pen 0, clipped to the
        /// same band as the line painters.
        /// </summary>
        private sealed class AreaGraphPainter
        {
            public int Index;
            public AreaGraphState State;

            /// <summary>
            /// A NaN Y leaves the previous point untouched, but Index still advances. The next
            /// valid point is therefore joined to the last valid one across the gap.
            /// </summary>
            internal void DrawPoint(ResultData rd)
            {
                try
                {
                    GraphDesigner designer = State.Context.Designer;
                    Graphics g = State.Context.Graphics;
                    float difference = rd.Result - Convert.ToSingle(designer.MinY.ToString());
                    float offset;
                    if (difference != 0f)
                    {
                        offset = difference * State.Scale;
                    }
                    else
                    {
                        offset = 0f;
                    }
                    State.YAxis = designer.TopMargin + designer.TopBoardia - offset;

                    if (!float.IsNaN(State.YAxis))
                    {
                        // X is computed only for a valid Y, so PreviousX keeps the last valid
                        // position while values are NaN.
                        State.XAxis = designer.LeftMargin + Index * State.BarWidth - State.BarWidth / 2f;
                        if (State.YAxis > designer.recCaptionCross.Bottom && State.YAxis < designer.recClientArea.Bottom)
                        {
                            if (State.PreviousY > designer.recCaptionCross.Bottom && State.PreviousY < designer.recClientArea.Bottom)
                            {
                                if (State.XAxis < designer.RecClientArea.Right)
                                    g.DrawLine(Utilities.GetPenByIndex(State.Pens, 0), State.PreviousX, State.PreviousY, State.XAxis, State.YAxis);
                            }
                            else if (State.PreviousY < designer.recCaptionCross.Bottom)
                            {
                                State.PreviousY = designer.recCaptionCross.Bottom;
                                if (State.XAxis < designer.RecClientArea.Right)
                                    g.DrawLine(Utilities.GetPenByIndex(State.Pens, 0), State.PreviousX, State.PreviousY, State.XAxis, State.YAxis);
                            }
                            else if (State.PreviousY > designer.recClientArea.Bottom)
                            {
                                State.PreviousY = designer.recClientArea.Bottom;
                                if (State.XAxis < designer.RecClientArea.Right)
                                    g.DrawLine(Utilities.GetPenByIndex(State.Pens, 0), State.PreviousX, State.PreviousY, State.XAxis, State.YAxis);
                            }
                        }
                        else if (State.YAxis > designer.recClientArea.Bottom)
                        {
                            if (!(State.PreviousY > designer.recClientArea.Bottom) && State.XAxis < designer.RecClientArea.Right)
                                g.DrawLine(Utilities.GetPenByIndex(State.Pens, 0), State.PreviousX, State.PreviousY, State.XAxis, designer.recClientArea.Bottom);
                        }
                        else if (State.YAxis < designer.recCaptionCross.Bottom)
                        {
                            // Unlike the line painters, a previous point that is also above the
                            // band is first moved onto the band's top edge. A run of values above
                            // the range is then drawn flat along that edge, not skipped.
                            if (State.PreviousY < designer.recCaptionCross.Bottom)
                            {
                                State.PreviousY = designer.recCaptionCross.Bottom;
                            }
                            if (State.PreviousY != State.YAxis && State.XAxis < designer.RecClientArea.Right)
                                g.DrawLine(Utilities.GetPenByIndex(State.Pens, 0), State.PreviousX, State.PreviousY, State.XAxis, designer.recCaptionCross.Bottom);
                        }
                        State.PreviousX = State.XAxis;
                        State.PreviousY = State.YAxis;
                    }
                    // Runs for NaN values too, but not when an exception is caught, because it
                    // sits at the end of the try block.
                    Index++;
                }
                catch (OverflowException exp)
                {
                    // Same logging as the line painters, but without the chart name.
                    GeneralLogs.LogSomethingAtErrorLoggingLevel(GeneralEvents.Reference, State.Context.Designer, exp.ToString() + Convert.ToChar(38) + Convert.ToChar(44) + exp.Source);
                }
                catch (Exception exp)
                {
                    GeneralLogs.LogSomethingAtErrorLoggingLevel(GeneralEvents.Reference, State.Context.Designer, exp.ToString() + Convert.ToChar(38) + Convert.ToChar(44) + exp.Source);
                }
            }
        }

        #endregion Methods
    }
}
