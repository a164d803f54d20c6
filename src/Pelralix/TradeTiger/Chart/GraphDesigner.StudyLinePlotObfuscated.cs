/*
 * Turns one study result into the next piece of a chart plot, drawing a segment from the point
 * kept by the previous call to the point computed for this value. A is called once per result in
 * order: the value becomes a position above the plot bottom, the counter bmp becomes a horizontal
 * step, and the new end point is stored back into bmq.bmh as the next call's start point. Between
 * those steps, a branch on the drawing mode blo, the tag bmq.A, the study type and the blq flag
 * picks the pen, the shape or a delegated drawing call. End coordinates outside the band between
 * recCaptionCross.Left and recClientArea.Left are clamped to it or skip the draw. Any exception is
 * logged and ends the call without advancing bmp or the stored start point.
 */
using System;

using System.Drawing;

using Pelralix.TradeTiger.Global;

using Pelralix.TradeTiger.Indicators;

namespace Pelralix.TradeTiger.Chart

{

    public partial class GraphDesigner : IDisposable

    {

        private sealed partial class JVF

        {

            /// <summary>
            /// The drawing calls take their start from bmq.bmh.G and bmq.bmh.E and their end from
            /// bmq.bmh.B and bmq.bmh.C. A sets B and C here and copies them into G and E at the
            /// end, so results must arrive in plotting order for the segments to join up.
            /// </summary>
            internal void A(ResultData resultData)

            {

                // Everything, including the bmp increment, sits inside the try, so a result that
                // throws advances neither the step counter nor the stored start point.
                try

                {

                    // state refers to the same object as bmq.bmh, so writing state.C below changes
                    // the bmq.bmh.C that the NaN check and the draws read.
                    CVF state = bmq.bmh;

                    // bottom is the lower edge of the plot, and the value's position is measured
                    // upward from it by subtracting. For example PlotTop 10 and PlotHeight 200
                    // give 210.
                    float bottom = bmq.bmh.blz.blm.PlotTop + bmq.bmh.blz.blm.PlotHeight;

                    float value = resultData.Value;

                    float minValue = bmq.bmh.blz.blm.MinValue;

                    float offset;

                    // MinValue is turned into a string and parsed back to a float before the
                    // subtraction. A value equal to the minimum gets offset 0 and sits exactly on
                    // the bottom edge.
                    if (value - Convert.ToSingle(minValue.ToString()) != 0f)

                    {

                        float currentValue = resultData.Value;

                        minValue = bmq.bmh.blz.blm.MinValue;

                        // The distance above the minimum is scaled by bmq.bmh.D. For value 55,
                        // minimum 50 and D 4, the offset is 20, so with bottom 210 the end point
                        // lands at 190.
                        offset = (currentValue - Convert.ToSingle(minValue.ToString())) * bmq.bmh.D;

                    }

                    else

                    {

                        // The value equals the minimum here, so there is no scaled distance and
                        // the end point is bottom itself.
                        offset = 0f;

                    }

                    // C is bottom minus the offset, so a larger value gives a smaller C, nearer
                    // the top of the plot.
                    state.C = bottom - offset;

                    // A NaN C, for example from a NaN result value, skips every draw and leaves G
                    // and E alone, but bmp is still incremented below. The next real value
                    // therefore joins the last non-NaN point and leaves a one-step gap.
                    if (!float.IsNaN(bmq.bmh.C))

                    {

                        // The horizontal end is the centre of step bmp, each step being blv wide.
                        // With PlotLeft 40, bmp 3 and blv 10 it is 40 + 30 − 5 = 65.
                        bmq.bmh.B = bmq.bmh.blz.blm.PlotLeft + bmp * bmq.bmh.blv - bmq.bmh.blv / 2f;

                        // This is the branch where the new end C lies strictly between
                        // recCaptionCross.Left and recClientArea.Left. A C exactly equal to either
                        // bound matches none of the three outer branches, so nothing is drawn,
                        // although G and E are still updated.
                        if (bmq.bmh.C > bmq.bmh.blz.blm.recCaptionCross.Left && bmq.bmh.C < bmq.bmh.blz.blm.recClientArea.Left)

                        {

                            // The start E is also strictly inside the band, so the segment is
                            // drawn without clamping. An E exactly on a bound matches none of the
                            // inner branches and draws nothing.
                            if (bmq.bmh.E > bmq.bmh.blz.blm.recCaptionCross.Left && bmq.bmh.E < bmq.bmh.blz.blm.recClientArea.Left)

                            {

                                // The horizontal end B must be less than rect.Height for anything
                                // in this branch to be drawn.
                                if (bmq.bmh.B < bmq.bmh.blz.blm.rect.Height)

                                {

                                    // In the lpDrawnStudyType mode only the three Linear tags
                                    // draw, each with a fixed slot of blw. Any other tag draws
                                    // nothing in this mode.
                                    if (bmq.bmh.blz.blo == "lpDrawnStudyType")

                                    {

                                        if (bmq.A == "LinearPositive")

                                        {

                                            // Slot 0 of blw is used for LinearPositive, slot 1 for
                                            // LinearNegative and slot 2 for LinearNeutral.
                                            bmq.bmh.blz.bln.DrawLine(bmq.bmh.blw[0], bmq.bmh.G, bmq.bmh.E, bmq.bmh.B, bmq.bmh.C);

                                        }

                                        else if (bmq.A == "LinearNegative")

                                        {

                                            bmq.bmh.blz.bln.DrawLine(bmq.bmh.blw[1], bmq.bmh.G, bmq.bmh.E, bmq.bmh.B, bmq.bmh.C);

                                        }

                                        else if (bmq.A == "LinearNeutral")

                                        {

                                            bmq.bmh.blz.bln.DrawLine(bmq.bmh.blw[2], bmq.bmh.G, bmq.bmh.E, bmq.bmh.B, bmq.bmh.C);

                                        }

                                    }

                                    else if (bmq.A == "Ternary")

                                    {

                                        // The fill brush blp takes the colour of pen slot 2 so the
                                        // filled square matches its outline.
                                        bmq.bmh.blz.blp.Color = bmq.bmh.blw[2].Color;

                                        // The 3 by 3 square is placed at the start point G, E, not
                                        // at the new end point, and both of its calls use the same
                                        // origin.
                                        bmq.bmh.blz.bln.DrawRectangle(bmq.bmh.blw[2], bmq.bmh.G, bmq.bmh.E, 3f, 3f);

                                        bmq.bmh.blz.bln.FillRectangle(bmq.bmh.blz.blp, bmq.bmh.G, bmq.bmh.E, 3f, 3f);

                                    }

                                    else if (bmq.A == "HLPositiveNegative" || bmq.A == "HLPositiveNegativeRel")

                                    {

                                        // Both HL tags share pen slot 1 and draw a plain segment.
                                        bmq.bmh.blz.bln.DrawLine(bmq.bmh.blw[1], bmq.bmh.G, bmq.bmh.E, bmq.bmh.B, bmq.bmh.C);

                                    }

                                    else if (bmq.bmh.blz.blq)

                                    {

                                        // With blq set, the segment uses pen bly[blx] rather than
                                        // blw[blx].
                                        bmq.bmh.blz.bln.DrawLine(bmq.bmh.bly[bmq.bmh.blx], bmq.bmh.G, bmq.bmh.E, bmq.bmh.B, bmq.bmh.C);

                                        // The width is changed after the draw, so the 5 or 1 takes
                                        // effect on the next segment drawn with this pen. It is 5
                                        // only when the result index is above
                                        // RsiDivergenceStartIndex, at most RsiDivergenceEndIndex
                                        // and StudyPlotPattern is "Candlestick".
                                        bmq.bmh.bly[bmq.bmh.blx].Width = (resultData.Index > bmq.bmh.blz.blm.parent.RsiDivergenceStartIndex && resultData.Index <= bmq.bmh.blz.blm.parent.RsiDivergenceEndIndex && bmq.bmh.blz.blm.parent.StudyPlotPattern == "Candlestick") ? 5f : 1f;

                                    }

                                    else

                                    {

                                        // Pen is a reference type, so the colour, dash and width
                                        // changes below alter blw[blx] itself and remain on it for
                                        // later calls that use this slot.
                                        Pen pen = bmq.bmh.blw[bmq.bmh.blx];

                                        // PE band study types are drawn from the styles of a
                                        // PEBand looked up through FOB. Other study types fall
                                        // through to the G range check below.
                                        if (bmq.bmh.A.StudyType == Constants.StudyType.PEBands)

                                        {

                                            // If FOB returns something that is not a PEBand, or
                                            // null, the "as" cast gives null and no PE line is
                                            // drawn for this call.
                                            PEBand peBand = bmq.bmh.blz.blm.FOB(bmq.bmh.blz.blm.FOC, false) as PEBand;

                                            if (peBand != null)

                                            {

                                                // PETop copies the FWPELine style and draws only
                                                // when G lies strictly between 0 and rect.Width and
                                                // B is positive. It does not check a Visible flag.
                                                if (bmq.A == "PETop")

                                                {

                                                    pen.Color = peBand.FWPELine.Color;

                                                    pen.DashStyle = peBand.FWPELine.DashStyle;

                                                    pen.Width = peBand.FWPELine.Width;

                                                    // The open bounds stop the first segment, whose
                                                    // start G may still be 0, from being drawn.
                                                    if (bmq.bmh.G < bmq.bmh.blz.blm.rect.Width && bmq.bmh.G > 0f && bmq.bmh.B > 0f)

                                                        bmq.bmh.blz.bln.DrawLine(pen, bmq.bmh.G, bmq.bmh.E, bmq.bmh.B, bmq.bmh.C);

                                                }

                                                else if (bmq.A == "PEPlusOne")

                                                {

                                                    // Each band line other than PETop is drawn only when
                                                    // its own Visible flag is set, and it uses that
                                                    // line's colour, dash style and width.
                                                    if (peBand.SDPlusOne.Visible)

                                                    {

                                                        pen.Color = peBand.SDPlusOne.Color;

                                                        pen.DashStyle = peBand.SDPlusOne.DashStyle;

                                                        pen.Width = peBand.SDPlusOne.Width;

                                                        // Setting G to 0 makes the band line run from the
                                                        // left edge to rect.Width at the right. The
                                                        // assignment does not outlast the call, because G is
                                                        // overwritten with B after the branches.
                                                        bmq.bmh.G = 0f;

                                                        // With G just set to 0, this test passes only when
                                                        // rect.Width is positive.
                                                        if (bmq.bmh.G < bmq.bmh.blz.blm.rect.Width)

                                                            bmq.bmh.blz.bln.DrawLine(pen, bmq.bmh.G, bmq.bmh.E, bmq.bmh.blz.blm.rect.Width, bmq.bmh.C);

                                                    }

                                                }

                                                else if (bmq.A == "PEPlusTwo")

                                                {

                                                    // PEPlusTwo repeats the PEPlusOne steps with the
                                                    // SDPlusTwo style.
                                                    if (peBand.SDPlusTwo.Visible)

                                                    {

                                                        pen.Color = peBand.SDPlusTwo.Color;

                                                        pen.DashStyle = peBand.SDPlusTwo.DashStyle;

                                                        pen.Width = peBand.SDPlusTwo.Width;

                                                        bmq.bmh.G = 0f;

                                                        if (bmq.bmh.G < bmq.bmh.blz.blm.rect.Width)

                                                            bmq.bmh.blz.bln.DrawLine(pen, bmq.bmh.G, bmq.bmh.E, bmq.bmh.blz.blm.rect.Width, bmq.bmh.C);

                                                    }

                                                }

                                                else if (bmq.A == "PEMinusOne")

                                                {

                                                    // PEMinusOne follows the same full-width pattern
                                                    // with the SDMinusOne style.
                                                    if (peBand.SDMinusOne.Visible)

                                                    {

                                                        pen.Color = peBand.SDMinusOne.Color;

                                                        pen.DashStyle = peBand.SDMinusOne.DashStyle;

                                                        pen.Width = peBand.SDMinusOne.Width;

                                                        bmq.bmh.G = 0f;

                                                        if (bmq.bmh.G < bmq.bmh.blz.blm.rect.Width)

                                                            bmq.bmh.blz.bln.DrawLine(pen, bmq.bmh.G, bmq.bmh.E, bmq.bmh.blz.blm.rect.Width, bmq.bmh.C);

                                                    }

                                                }

                                                else if (bmq.A == "PEMinusTwo")

                                                {

                                                    // PEMinusTwo does the same with the SDMinusTwo
                                                    // style. Here the width is set after G is reset,
                                                    // which does not change the outcome.
                                                    if (peBand.SDMinusTwo.Visible)

                                                    {

                                                        pen.Color = peBand.SDMinusTwo.Color;

                                                        pen.DashStyle = peBand.SDMinusTwo.DashStyle;

                                                        bmq.bmh.G = 0f;

                                                        pen.Width = peBand.SDMinusTwo.Width;

                                                        if (bmq.bmh.G < bmq.bmh.blz.blm.rect.Width)

                                                            bmq.bmh.blz.bln.DrawLine(pen, bmq.bmh.G, bmq.bmh.E, bmq.bmh.blz.blm.rect.Width, bmq.bmh.C);

                                                    }

                                                }

                                                else if (bmq.A == "PEAverage")

                                                {

                                                    // PEAverage draws the full-width line with the
                                                    // AvgPELine style when that line is visible.
                                                    if (peBand.AvgPELine.Visible)

                                                    {

                                                        pen.Color = peBand.AvgPELine.Color;

                                                        pen.DashStyle = peBand.AvgPELine.DashStyle;

                                                        bmq.bmh.G = 0f;

                                                        pen.Width = peBand.AvgPELine.Width;

                                                        if (bmq.bmh.G < bmq.bmh.blz.blm.rect.Width)

                                                            bmq.bmh.blz.bln.DrawLine(pen, bmq.bmh.G, bmq.bmh.E, bmq.bmh.blz.blm.rect.Width, bmq.bmh.C);

                                                    }

                                                }

                                            }

                                        }

                                        else if (bmq.bmh.G > 0f && bmq.bmh.G < bmq.bmh.blz.blm.rect.Width)

                                        {

                                            // A grid line in lpPaintGuide mode is drawn with the
                                            // separate pen blr, recoloured on each call to the
                                            // axis colour from the parent's colour settings.
                                            if (bmq.bmh.blz.blo == "lpPaintGuide" && bmq.A == "GridLine")

                                            {

                                                bmq.bmh.blz.blr.Color = bmq.bmh.blz.blm.parent.IB.ColorSettings.AxisColor;

                                                bmq.bmh.blz.bln.DrawLine(bmq.bmh.blz.blr, bmq.bmh.G, bmq.bmh.E, bmq.bmh.B, bmq.bmh.C);

                                            }

                                            else if (bmq.bmh.A.StudyType == Constants.StudyType.VolumeBars || bmq.bmh.A.StudyType == Constants.StudyType.BarGraph || bmq.bmh.A.StudyType == Constants.StudyType.CandleStickGraph)

                                            {

                                                // Volume, bar and candlestick studies hand drawing
                                                // to blm.A with the same points, the pens, the slot
                                                // index, the tag, the result and B. E and blp are
                                                // passed by ref, so the callee can change them,
                                                // although E is overwritten with C after the
                                                // branches.
                                                bmq.bmh.blz.blm.A(bmq.bmh.blz.bln, bmq.bmh.blz.blo, ref bmq.bmh.blz.blp, bmq.bmh.B, bmq.bmh.C, bmq.bmh.G, ref bmq.bmh.E, bmq.bmh.blw, bmq.bmh.blx, bmq.A, resultData, B);

                                            }

                                            else if (bmq.bmh.A.StudyType == Constants.StudyType.RawSelectValues)

                                            {

                                                // RawSelectValues uses the overload of blm.A that
                                                // has no trailing B argument.
                                                bmq.bmh.blz.blm.A(bmq.bmh.blz.bln, bmq.bmh.blz.blo, ref bmq.bmh.blz.blp, bmq.bmh.B, bmq.bmh.C, bmq.bmh.G, ref bmq.bmh.E, bmq.bmh.blw, bmq.bmh.blx, bmq.A, resultData);

                                            }

                                            else if (bmq.bmh.A.StudyType == Constants.StudyType.CompareChart)

                                            {

                                                // The colour choice for a compare chart rests on the
                                                // flag bls, which lives on blz and so carries over
                                                // between calls.
                                                CompareChart compareChart = bmq.bmh.A as CompareChart;

                                                if (compareChart != null)

                                                {

                                                    // When ShowIndicatorLine is false, bls is not
                                                    // updated, and the colour from the previous call is
                                                    // reused.
                                                    if (compareChart.ShowIndicatorLine)

                                                    {

                                                        // A C smaller than the start E, meaning a rise on
                                                        // this plot, sets bls. A larger C clears it. An
                                                        // equal C leaves the decision to blm.C with 0 and
                                                        // the flag by ref.
                                                        if (bmq.bmh.C < bmq.bmh.E)

                                                            bmq.bmh.blz.bls = true;

                                                        else if (bmq.bmh.C > bmq.bmh.E)

                                                            bmq.bmh.blz.bls = false;

                                                        else

                                                            bmq.bmh.blz.blm.C(0, ref bmq.bmh.blz.bls);

                                                    }

                                                }

                                                // bls set selects pen slot 0, and bls clear selects
                                                // slot 1.
                                                if (bmq.bmh.blz.bls)

                                                {

                                                    bmq.bmh.blz.bln.DrawLine(bmq.bmh.blw[0], bmq.bmh.G, bmq.bmh.E, bmq.bmh.B, bmq.bmh.C);

                                                }

                                                else

                                                {

                                                    bmq.bmh.blz.bln.DrawLine(bmq.bmh.blw[1], bmq.bmh.G, bmq.bmh.E, bmq.bmh.B, bmq.bmh.C);

                                                }

                                            }

                                            else

                                            {

                                                // Any other study type inside the G range draws with
                                                // the series pen blw[blx].
                                                bmq.bmh.blz.bln.DrawLine(bmq.bmh.blw[bmq.bmh.blx], bmq.bmh.G, bmq.bmh.E, bmq.bmh.B, bmq.bmh.C);

                                            }

                                        }

                                        if (bmq.bmh.blz.blq)

                                        {

                                            if (resultData.Index > bmq.bmh.blz.blm.parent.RsiDivergenceStartIndex && resultData.Index <= bmq.bmh.blz.blm.parent.RsiDivergenceEndIndex && bmq.bmh.blz.blm.parent.StudyPlotPattern == "Candlestick")

                                            {

                                                bmq.bmh.bly[bmq.bmh.blx].Width = 5f;

                                            }

                                            else

                                            {

                                                bmq.bmh.bly[bmq.bmh.blx].Width = 1f;

                                            }

                                        }

                                    }

                                }

                            }

                            else if (bmq.bmh.E < bmq.bmh.blz.blm.recCaptionCross.Left)

                            {

                                // The start E is below recCaptionCross.Left, so it is raised to
                                // that bound before drawing. This change to E does not last,
                                // because E becomes C at the end of the call.
                                bmq.bmh.E = bmq.bmh.blz.blm.recCaptionCross.Left;

                                // This clamped-start branch checks the same rect.Height limit on
                                // B. Its GridLine test comes after the HL tags and it has no
                                // study-type delegation, so bar-type studies draw a plain line
                                // here.
                                if (bmq.bmh.B < bmq.bmh.blz.blm.rect.Height)

                                {

                                    // The Linear tags map to blw slots 0, 1 and 2 exactly as in
                                    // the unclamped branch.
                                    if (bmq.bmh.blz.blo == "lpDrawnStudyType")

                                    {

                                        if (bmq.A == "LinearPositive")

                                        {

                                            bmq.bmh.blz.bln.DrawLine(bmq.bmh.blw[0], bmq.bmh.G, bmq.bmh.E, bmq.bmh.B, bmq.bmh.C);

                                        }

                                        else if (bmq.A == "LinearNegative")

                                        {

                                            bmq.bmh.blz.bln.DrawLine(bmq.bmh.blw[1], bmq.bmh.G, bmq.bmh.E, bmq.bmh.B, bmq.bmh.C);

                                        }

                                        else if (bmq.A == "LinearNeutral")

                                        {

                                            bmq.bmh.blz.bln.DrawLine(bmq.bmh.blw[2], bmq.bmh.G, bmq.bmh.E, bmq.bmh.B, bmq.bmh.C);

                                        }

                                    }

                                    else if (bmq.A == "Ternary")

                                    {

                                        // Ternary draws its 3 by 3 marker at the clamped start
                                        // point.
                                        bmq.bmh.blz.blp.Color = bmq.bmh.blw[2].Color;

                                        bmq.bmh.blz.bln.DrawRectangle(bmq.bmh.blw[2], bmq.bmh.G, bmq.bmh.E, 3f, 3f);

                                        bmq.bmh.blz.bln.FillRectangle(bmq.bmh.blz.blp, bmq.bmh.G, bmq.bmh.E, 3f, 3f);

                                    }

                                    else if (bmq.A == "HLPositiveNegative" || bmq.A == "HLPositiveNegativeRel")

                                    {

                                        bmq.bmh.blz.bln.DrawLine(bmq.bmh.blw[1], bmq.bmh.G, bmq.bmh.E, bmq.bmh.B, bmq.bmh.C);

                                    }

                                    else if (bmq.bmh.blz.blo == "lpPaintGuide" && bmq.A == "GridLine")

                                    {

                                        // The grid-line pen is recoloured to the axis colour
                                        // before this draw, as in the unclamped branch.
                                        bmq.bmh.blz.blr.Color = bmq.bmh.blz.blm.parent.IB.ColorSettings.AxisColor;

                                        bmq.bmh.blz.bln.DrawLine(bmq.bmh.blz.blr, bmq.bmh.G, bmq.bmh.E, bmq.bmh.B, bmq.bmh.C);

                                    }

                                    else

                                    {

                                        // Every other tag falls back to the series pen, and blq is
                                        // not consulted in this branch.
                                        bmq.bmh.blz.bln.DrawLine(bmq.bmh.blw[bmq.bmh.blx], bmq.bmh.G, bmq.bmh.E, bmq.bmh.B, bmq.bmh.C);

                                    }

                                }

                            }

                            else if (bmq.bmh.E > bmq.bmh.blz.blm.recClientArea.Left)

                            {

                                // The start E is beyond recClientArea.Left, so it is pulled back
                                // to that bound before drawing.
                                bmq.bmh.E = bmq.bmh.blz.blm.recClientArea.Left;

                                if (bmq.bmh.B < bmq.bmh.blz.blm.rect.Height)

                                {

                                    if (bmq.bmh.blz.blo == "lpDrawnStudyType")

                                    {

                                        if (bmq.A == "LinearPositive")

                                        {

                                            bmq.bmh.blz.bln.DrawLine(bmq.bmh.blw[0], bmq.bmh.G, bmq.bmh.E, bmq.bmh.B, bmq.bmh.C);

                                        }

                                        else if (bmq.A == "LinearNegative")

                                        {

                                            bmq.bmh.blz.bln.DrawLine(bmq.bmh.blw[1], bmq.bmh.G, bmq.bmh.E, bmq.bmh.B, bmq.bmh.C);

                                        }

                                        else if (bmq.A == "LinearNeutral")

                                        {

                                            bmq.bmh.blz.bln.DrawLine(bmq.bmh.blw[2], bmq.bmh.G, bmq.bmh.E, bmq.bmh.B, bmq.bmh.C);

                                        }

                                    }

                                    else if (bmq.A == "Ternary")

                                    {

                                        bmq.bmh.blz.blp.Color = bmq.bmh.blw[2].Color;

                                        bmq.bmh.blz.bln.DrawRectangle(bmq.bmh.blw[2], bmq.bmh.G, bmq.bmh.E, 3f, 3f);

                                        bmq.bmh.blz.bln.FillRectangle(bmq.bmh.blz.blp, bmq.bmh.G, bmq.bmh.E, 3f, 3f);

                                    }

                                    else if (bmq.A == "HLPositiveNegative" || bmq.A == "HLPositiveNegativeRel")

                                    {

                                        bmq.bmh.blz.bln.DrawLine(bmq.bmh.blw[1], bmq.bmh.G, bmq.bmh.E, bmq.bmh.B, bmq.bmh.C);

                                    }

                                    else if (bmq.bmh.A.StudyType == Constants.StudyType.VolumeBars || bmq.bmh.A.StudyType == Constants.StudyType.BarGraph || bmq.bmh.A.StudyType == Constants.StudyType.CandleStickGraph)

                                    {

                                        // Unlike the clamped-low branch, this branch hands
                                        // bar-type and RawSelectValues studies to blm.A. These
                                        // calls receive the clamped E.
                                        bmq.bmh.blz.blm.A(bmq.bmh.blz.bln, bmq.bmh.blz.blo, ref bmq.bmh.blz.blp, bmq.bmh.B, bmq.bmh.C, bmq.bmh.G, ref bmq.bmh.E, bmq.bmh.blw, bmq.bmh.blx, bmq.A, resultData, B);

                                    }

                                    else if (bmq.bmh.A.StudyType == Constants.StudyType.RawSelectValues)

                                    {

                                        bmq.bmh.blz.blm.A(bmq.bmh.blz.bln, bmq.bmh.blz.blo, ref bmq.bmh.blz.blp, bmq.bmh.B, bmq.bmh.C, bmq.bmh.G, ref bmq.bmh.E, bmq.bmh.blw, bmq.bmh.blx, bmq.A, resultData);

                                    }

                                    else

                                    {

                                        // The fallback uses the bly pen when blq is set, and the
                                        // blw pen otherwise. PE band studies draw nothing here,
                                        // and their band lines are only drawn from the unclamped
                                        // branch.
                                        if (bmq.bmh.blz.blq)

                                        {

                                            bmq.bmh.blz.bln.DrawLine(bmq.bmh.bly[bmq.bmh.blx], bmq.bmh.G, bmq.bmh.E, bmq.bmh.B, bmq.bmh.C);

                                        }

                                        else if (bmq.bmh.A.StudyType != Constants.StudyType.PEBands)

                                            bmq.bmh.blz.bln.DrawLine(bmq.bmh.blw[bmq.bmh.blx], bmq.bmh.G, bmq.bmh.E, bmq.bmh.B, bmq.bmh.C);

                                        // The bly width is set after the draw, so it applies to
                                        // the next segment. It uses the same divergence-range and
                                        // Candlestick rule as above.
                                        if (bmq.bmh.blz.blq)

                                        {

                                            if (resultData.Index > bmq.bmh.blz.blm.parent.RsiDivergenceStartIndex && resultData.Index <= bmq.bmh.blz.blm.parent.RsiDivergenceEndIndex && bmq.bmh.blz.blm.parent.StudyPlotPattern == "Candlestick")

                                            {

                                                bmq.bmh.bly[bmq.bmh.blx].Width = 5f;

                                            }

                                            else

                                            {

                                                bmq.bmh.bly[bmq.bmh.blx].Width = 1f;

                                            }

                                        }

                                    }

                                }

                            }

                        }

                        else if (bmq.bmh.C > bmq.bmh.blz.blm.recClientArea.Left)

                        {

                            // The end C lies beyond recClientArea.Left. A segment is drawn only if
                            // the start E is not also beyond it, and B is under rect.Height. The
                            // end is drawn at recClientArea.Left, while C itself keeps its
                            // unclamped value for the next call.
                            if (!(bmq.bmh.E > bmq.bmh.blz.blm.recClientArea.Left) && bmq.bmh.B < bmq.bmh.blz.blm.rect.Height)

                            {

                                if (bmq.bmh.blz.blo == "lpDrawnStudyType")

                                {

                                    if (bmq.A == "LinearPositive")

                                    {

                                        // Only the drawn end is clamped here, and the stored C is
                                        // left unchanged.
                                        bmq.bmh.blz.bln.DrawLine(bmq.bmh.blw[0], bmq.bmh.G, bmq.bmh.E, bmq.bmh.B, bmq.bmh.blz.blm.recClientArea.Left);

                                    }

                                    else if (bmq.A == "LinearNegative")

                                    {

                                        bmq.bmh.blz.bln.DrawLine(bmq.bmh.blw[1], bmq.bmh.G, bmq.bmh.E, bmq.bmh.B, bmq.bmh.blz.blm.recClientArea.Left);

                                    }

                                    else if (bmq.A == "LinearNeutral")

                                    {

                                        bmq.bmh.blz.bln.DrawLine(bmq.bmh.blw[2], bmq.bmh.G, bmq.bmh.E, bmq.bmh.B, bmq.bmh.blz.blm.recClientArea.Left);

                                    }

                                }

                                else if (bmq.A == "Ternary")

                                {

                                    // The Ternary marker uses the start point only, so the
                                    // clamping of the end does not affect it.
                                    bmq.bmh.blz.blp.Color = bmq.bmh.blw[2].Color;

                                    bmq.bmh.blz.bln.DrawRectangle(bmq.bmh.blw[2], bmq.bmh.G, bmq.bmh.E, 3f, 3f);

                                    bmq.bmh.blz.bln.FillRectangle(bmq.bmh.blz.blp, bmq.bmh.G, bmq.bmh.E, 3f, 3f);

                                }

                                else if (bmq.bmh.A.StudyType == Constants.StudyType.VolumeBars || bmq.bmh.A.StudyType == Constants.StudyType.BarGraph || bmq.bmh.A.StudyType == Constants.StudyType.CandleStickGraph)

                                {

                                    bmq.bmh.blz.blm.A(bmq.bmh.blz.bln, bmq.bmh.blz.blo, ref bmq.bmh.blz.blp, bmq.bmh.B, bmq.bmh.C, bmq.bmh.G, ref bmq.bmh.E, bmq.bmh.blw, bmq.bmh.blx, bmq.A, resultData, B);

                                }

                                else if (bmq.bmh.A.StudyType == Constants.StudyType.RawSelectValues)

                                {

                                    bmq.bmh.blz.blm.A(bmq.bmh.blz.bln, bmq.bmh.blz.blo, ref bmq.bmh.blz.blp, bmq.bmh.B, bmq.bmh.C, bmq.bmh.G, ref bmq.bmh.E, bmq.bmh.blw, bmq.bmh.blx, bmq.A, resultData);

                                }

                                else

                                {

                                    // The fallback chooses between the bly and blw pens by blq and
                                    // draws to the clamped end. This branch has no PE band
                                    // exclusion, so PE band studies draw a plain line here.
                                    if (bmq.bmh.blz.blq)

                                    {

                                        bmq.bmh.blz.bln.DrawLine(bmq.bmh.bly[bmq.bmh.blx], bmq.bmh.G, bmq.bmh.E, bmq.bmh.B, bmq.bmh.blz.blm.recClientArea.Left);

                                    }

                                    else

                                    {

                                        bmq.bmh.blz.bln.DrawLine(bmq.bmh.blw[bmq.bmh.blx], bmq.bmh.G, bmq.bmh.E, bmq.bmh.B, bmq.bmh.blz.blm.recClientArea.Left);

                                    }

                                    // The divergence width rule is applied after the draw, as in
                                    // the other branches.
                                    if (bmq.bmh.blz.blq)

                                    {

                                        if (resultData.Index > bmq.bmh.blz.blm.parent.RsiDivergenceStartIndex && resultData.Index <= bmq.bmh.blz.blm.parent.RsiDivergenceEndIndex && bmq.bmh.blz.blm.parent.StudyPlotPattern == "Candlestick")

                                        {

                                            bmq.bmh.bly[bmq.bmh.blx].Width = 5f;

                                        }

                                        else

                                        {

                                            bmq.bmh.bly[bmq.bmh.blx].Width = 1f;

                                        }

                                    }

                                }

                            }

                        }

                        else if (bmq.bmh.C < bmq.bmh.blz.blm.recCaptionCross.Left)

                        {

                            // The end C lies below recCaptionCross.Left. A segment is drawn only
                            // if the start E is not also below it, and B is under rect.Height. The
                            // end is drawn at that bound.
                            if (!(bmq.bmh.E < bmq.bmh.blz.blm.recCaptionCross.Left) && bmq.bmh.B < bmq.bmh.blz.blm.rect.Height)

                            {

                                if (bmq.bmh.blz.blo == "lpDrawnStudyType")

                                {

                                    if (bmq.A == "LinearPositive")

                                    {

                                        // The Linear tags use the same pen slots and draw to the
                                        // bound recCaptionCross.Left instead of C.
                                        bmq.bmh.blz.bln.DrawLine(bmq.bmh.blw[0], bmq.bmh.G, bmq.bmh.E, bmq.bmh.B, bmq.bmh.blz.blm.recCaptionCross.Left);

                                    }

                                    else if (bmq.A == "LinearNegative")

                                    {

                                        bmq.bmh.blz.bln.DrawLine(bmq.bmh.blw[1], bmq.bmh.G, bmq.bmh.E, bmq.bmh.B, bmq.bmh.blz.blm.recCaptionCross.Left);

                                    }

                                    else if (bmq.A == "LinearNeutral")

                                    {

                                        bmq.bmh.blz.bln.DrawLine(bmq.bmh.blw[2], bmq.bmh.G, bmq.bmh.E, bmq.bmh.B, bmq.bmh.blz.blm.recCaptionCross.Left);

                                    }

                                }

                                else if (bmq.A == "Ternary")

                                {

                                    bmq.bmh.blz.blp.Color = bmq.bmh.blw[2].Color;

                                    bmq.bmh.blz.bln.DrawRectangle(bmq.bmh.blw[2], bmq.bmh.G, bmq.bmh.E, 3f, 3f);

                                    bmq.bmh.blz.bln.FillRectangle(bmq.bmh.blz.blp, bmq.bmh.G, bmq.bmh.E, 3f, 3f);

                                }

                                else

                                {

                                    // Here blq takes priority over the grid-line test, so a grid
                                    // line with blq set is drawn with the bly pen.
                                    if (bmq.bmh.blz.blq)

                                    {

                                        bmq.bmh.blz.bln.DrawLine(bmq.bmh.bly[bmq.bmh.blx], bmq.bmh.G, bmq.bmh.E, bmq.bmh.B, bmq.bmh.blz.blm.recCaptionCross.Left);

                                    }

                                    else if (bmq.bmh.blz.blo == "lpPaintGuide" && bmq.A == "GridLine")

                                    {

                                        // The grid line keeps the axis colour and is clamped at
                                        // recCaptionCross.Left like the other lines in this
                                        // branch.
                                        bmq.bmh.blz.blr.Color = bmq.bmh.blz.blm.parent.IB.ColorSettings.AxisColor;

                                        bmq.bmh.blz.bln.DrawLine(bmq.bmh.blz.blr, bmq.bmh.G, bmq.bmh.E, bmq.bmh.B, bmq.bmh.blz.blm.recCaptionCross.Left);

                                    }

                                    else

                                    {

                                        bmq.bmh.blz.bln.DrawLine(bmq.bmh.blw[bmq.bmh.blx], bmq.bmh.G, bmq.bmh.E, bmq.bmh.B, bmq.bmh.blz.blm.recCaptionCross.Left);

                                    }

                                    // The bly width update for the next segment follows the same
                                    // Index and Candlestick rule.
                                    if (bmq.bmh.blz.blq)

                                    {

                                        if (resultData.Index > bmq.bmh.blz.blm.parent.RsiDivergenceStartIndex && resultData.Index <= bmq.bmh.blz.blm.parent.RsiDivergenceEndIndex && bmq.bmh.blz.blm.parent.StudyPlotPattern == "Candlestick")

                                        {

                                            bmq.bmh.bly[bmq.bmh.blx].Width = 5f;

                                        }

                                        else

                                        {

                                            bmq.bmh.bly[bmq.bmh.blx].Width = 1f;

                                        }

                                    }

                                }

                            }

                        }

                        // The new end becomes the next call's start. Any G reset or E clamp made
                        // above is discarded here.
                        bmq.bmh.G = bmq.bmh.B;

                        // E takes the unclamped C, so clamping one segment's end does not move the
                        // start of the next.
                        bmq.bmh.E = bmq.bmh.C;

                    }

                    // bmp advances once per call that does not throw, including NaN results, so
                    // each result keeps its own horizontal step.
                    bmp++;

                }

                catch (OverflowException ex)

                {

                    // The overflow is logged with blm as the source, and the message, mode string
                    // and stack trace are joined into one text. The call then returns without
                    // advancing bmp.
                    GeneralEvents.Reference.WriteLog(bmq.bmh.blz.blm, string.Concat(ex.Message, " : ", bmq.bmh.blz.blo, ex.StackTrace));

                }

                catch (Exception ex)

                {

                    // Any other exception is logged in the same format, so the two handlers give
                    // identical log entries.
                    GeneralEvents.Reference.WriteLog(bmq.bmh.blz.blm, string.Concat(ex.Message, " : ", bmq.bmh.blz.blo, ex.StackTrace));

                }

            }

        }

    }

}
