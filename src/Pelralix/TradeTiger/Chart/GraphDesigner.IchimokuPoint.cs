/*
 * Plots one point of an Ichimoku series per call. DrawIchimokuPoint turns a result's value into a
 * vertical pixel position measured from a base coordinate and derives the horizontal position from
 * the running counter bsk. Depending on where the new and previous points fall against the caption
 * and client tops, it then asks DrawSegment to join them. DrawSegment picks the series by
 * comparing bsj with lookup strings, applies that series' pen settings and passes both points on;
 * for the two span series it also appends points to bsl.bsg or bsl.bsh. State carries across calls
 * through bsl and bsk, so results must arrive in order, once each.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphDesigner : IDisposable
    {
        private sealed partial class JXF
        {
            internal void DrawIchimokuPoint(ResultData resultData)
            {
                try
                {
                    // baseY adds two coordinates of the chart bsl.bsi.bse.bry; the point's y is
                    // taken upward from it.
                    float baseY = global::A.FVH.A(bsl.bsi.bse.bry) + global::A.EVH.A(bsl.bsi.bse.bry);
                    double value = global::A.TJG.A(global::A.UJG.A(global::A.GRH.A(resultData)));
                    float offset;
                    // The offset is the difference between the value's component and the matching
                    // component of bsl.B, scaled by bsl.C. For example, 105 against 100 with C = 2
                    // gives 10, so with baseY 400 the point lands at y 390.
                    if (global::A.RJG.A(global::A.SJG.A(ref value)) - global::A.TGI.A(global::A.UPG.A(ref bsl.B)) != 0f)
                    {
                        value = global::A.TJG.A(global::A.UJG.A(global::A.GRH.A(resultData)));
                        offset = (global::A.RJG.A(global::A.SJG.A(ref value)) - global::A.TGI.A(global::A.UPG.A(ref bsl.B))) * bsl.C;
                    }
                    else
                    {
                        offset = 0f;
                    }
                    bsl.A = baseY - offset;

                    // When the RYH check holds for A, nothing is drawn and the previous point is
                    // kept, but bsk still advances below.
                    if (!global::A.RYH.A(bsl.A))
                    {
                        // This is the centre of slot bsk of width E. With a left edge of 50, bsk 3
                        // and E 8 it gives 50 + 24 - 4 = 70.
                        bsl.D = global::A.LXH.A(bsl.bsi.bse.bry) + bsk * bsl.E - bsl.E / 2f;
                        float captionTop = global::A.QZH.A(ref bsl.bsi.bse.bry.recCaptionCross);
                        float clientTop = global::A.QZH.A(ref bsl.bsi.bse.bry.recClientArea);

                        // The points are clipped against the band between captionTop and
                        // clientTop. When the new point is inside, a previous y outside the band
                        // is pulled to the nearest edge before drawing. A previous y exactly on an
                        // edge matches no branch, so nothing is drawn.
                        if (bsl.A > captionTop && bsl.A < clientTop)
                        {
                            if (bsl.F > captionTop && bsl.F < clientTop)
                            {
                                DrawSegment(resultData);
                            }
                            else if (bsl.F < captionTop)
                            {
                                bsl.F = captionTop;
                                DrawSegment(resultData);
                            }
                            else if (bsl.F > clientTop)
                            {
                                bsl.F = clientTop;
                                DrawSegment(resultData);
                            }
                        }
                        else if (bsl.A > clientTop)
                        {
                            if (!(bsl.F > clientTop))
                                DrawSegment(resultData);
                        }
                        else if (bsl.A < captionTop)
                        {
                            if (!(bsl.F < captionTop))
                                DrawSegment(resultData);
                        }

                        // The current point becomes the previous one for the next call, so F keeps
                        // the unclamped A.
                        bsl.G = bsl.D;
                        bsl.F = bsl.A;
                    }

                    // bsk advances once per result, which moves the next point one slot of width E
                    // to the right; an exception skips this step.
                    bsk = bsk + 1;
                }
                catch (OverflowException ex)
                {
                    // Failures are reported through GeneralEvents.Reference together with the
                    // chart and bsl.bsi.bse.bsb rather than rethrown.
                    global::A.SLG.A(GeneralEvents.Reference, bsl.bsi.bse.bry, global::A.TLG.A(global::A.VLG.A(ex), global::A.JJG.A(45811), bsl.bsi.bse.bsb, global::A.ULG.A(ex)));
                }
                catch (Exception ex)
                {
                    global::A.SLG.A(GeneralEvents.Reference, bsl.bsi.bse.bry, global::A.TLG.A(global::A.VLG.A(ex), global::A.JJG.A(45811), bsl.bsi.bse.bsb, global::A.ULG.A(ex)));
                }
            }

            private void DrawSegment(ResultData resultData)
            {
                Rectangle area = global::A.RZH.A(bsl.bsi.bse.bry);
                // Points whose x is not left of the RAI bound of the chart rectangle are neither
                // drawn nor recorded.
                if (!(bsl.D < global::A.RAI.A(ref area)))
                    return;

                // At most one branch runs. If bsj matches none of them, nothing is drawn.
                if (global::A.QNG.A(bsj, global::A.JJG.A(42846)))
                {
                    if (global::A.HPH.A(bsl.bsi.bsd.Tenk))
                    {
                        global::A.TUG.A(bsl.bsi.bse.brz, global::A.GPH.A(bsl.bsi.bsd.Tenk));
                        global::A.LYG.A(bsl.bsi.bse.brz, global::A.GZG.A(global::A.IPH.A(bsl.bsi.bsd.Tenk)));
                        // The series settings are written into the shared brz before both points
                        // are passed on, so each series overwrites what the last one set.
                        global::A.DMG.A(bsl.bsi.bse.bsa, bsl.bsi.bse.brz, bsl.G, bsl.F, bsl.D, bsl.A);
                    }
                }
                else if (global::A.QNG.A(bsj, global::A.JJG.A(42855)))
                {
                    if (global::A.HPH.A(bsl.bsi.bsd.Kijun))
                    {
                        global::A.TUG.A(bsl.bsi.bse.brz, global::A.GPH.A(bsl.bsi.bsd.Kijun));
                        global::A.LYG.A(bsl.bsi.bse.brz, global::A.GZG.A(global::A.IPH.A(bsl.bsi.bsd.Kijun)));
                        global::A.DMG.A(bsl.bsi.bse.bsa, bsl.bsi.bse.brz, bsl.G, bsl.F, bsl.D, bsl.A);
                    }
                }
                else if (global::A.QNG.A(bsj, global::A.JJG.A(42879)))
                {
                    if (global::A.HPH.A(bsl.bsi.bsd.SpanB))
                    {
                        // The first time, when the list is empty and the result's SVH index is
                        // above 1, the previous point is stored first under that index minus one,
                        // so the list begins at the segment's start.
                        if (global::A.AOP.A(bsl.bsg) == 0 && global::A.SVH.A(resultData) > 1)
                        {
                            List<IchiMokuData> spanBPoints = bsl.bsg;
                            IchiMokuData previousPoint = global::A.ZNP.A();
                            global::A.YNP.A(previousPoint, global::A.SVH.A(resultData) - 1);
                            global::A.XNP.A(previousPoint, new PointF(bsl.G, bsl.F));
                            global::A.BOP.A(previousPoint, global::A.COP.A(resultData));
                            global::A.WNP.A(spanBPoints, previousPoint);
                        }
                        global::A.TUG.A(bsl.bsi.bse.brz, global::A.GPH.A(bsl.bsi.bsd.SpanB));
                        global::A.LYG.A(bsl.bsi.bse.brz, global::A.GZG.A(global::A.IPH.A(bsl.bsi.bsd.SpanB)));
                        global::A.DMG.A(bsl.bsi.bse.bsa, bsl.bsi.bse.brz, bsl.G, bsl.F, bsl.D, bsl.A);
                    }
                    // The current point is recorded whether or not HPH allowed drawing, which
                    // keeps the list aligned with the results.
                    List<IchiMokuData> spanBList = bsl.bsg;
                    IchiMokuData currentPoint = global::A.ZNP.A();
                    global::A.YNP.A(currentPoint, global::A.SVH.A(resultData));
                    global::A.XNP.A(currentPoint, new PointF(bsl.D, bsl.A));
                    global::A.BOP.A(currentPoint, global::A.COP.A(resultData));
                    global::A.WNP.A(spanBList, currentPoint);
                }
                else if (global::A.QNG.A(bsj, global::A.JJG.A(42866)))
                {
                    if (global::A.HPH.A(bsl.bsi.bsd.SpanA))
                    {
                        // This is the same seeding as for SpanB, but SpanA entries carry no COP
                        // value.
                        if (global::A.AOP.A(bsl.bsh) == 0 && global::A.SVH.A(resultData) > 1)
                        {
                            List<IchiMokuData> spanAPoints = bsl.bsh;
                            IchiMokuData previousPoint = global::A.ZNP.A();
                            global::A.YNP.A(previousPoint, global::A.SVH.A(resultData) - 1);
                            global::A.XNP.A(previousPoint, new PointF(bsl.G, bsl.F));
                            global::A.WNP.A(spanAPoints, previousPoint);
                        }
                        global::A.TUG.A(bsl.bsi.bse.brz, global::A.GPH.A(bsl.bsi.bsd.SpanA));
                        global::A.LYG.A(bsl.bsi.bse.brz, global::A.GZG.A(global::A.IPH.A(bsl.bsi.bsd.SpanA)));
                        global::A.DMG.A(bsl.bsi.bse.bsa, bsl.bsi.bse.brz, bsl.G, bsl.F, bsl.D, bsl.A);
                    }
                    List<IchiMokuData> spanAList = bsl.bsh;
                    IchiMokuData currentPoint = global::A.ZNP.A();
                    global::A.YNP.A(currentPoint, global::A.SVH.A(resultData));
                    global::A.XNP.A(currentPoint, new PointF(bsl.D, bsl.A));
                    global::A.WNP.A(spanAList, currentPoint);
                }
                else if (global::A.QNG.A(bsj, global::A.JJG.A(42892)))
                {
                    // Chiko is drawn like Tenk and Kijun and keeps no point list.
                    if (global::A.HPH.A(bsl.bsi.bsd.Chiko))
                    {
                        global::A.TUG.A(bsl.bsi.bse.brz, global::A.GPH.A(bsl.bsi.bsd.Chiko));
                        global::A.LYG.A(bsl.bsi.bse.brz, global::A.GZG.A(global::A.IPH.A(bsl.bsi.bsd.Chiko)));
                        global::A.DMG.A(bsl.bsi.bse.bsa, bsl.bsi.bse.brz, bsl.G, bsl.F, bsl.D, bsl.A);
                    }
                }
            }
        }
    }
}
