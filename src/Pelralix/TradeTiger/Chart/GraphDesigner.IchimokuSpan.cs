/*
 * Computes one point of a named chart line for each result, clips it vertically, and draws a
 * segment to it from the previous point. KXF.A is the per-result step: it derives y from helper
 * values and the shared state in bso, derives x from the call counter bsn, and calls DrawSegment
 * against two vertical bounds. After drawing, it moves the current point (D, A) into the previous
 * point (G, F), so calls must arrive in result order. DrawSegment chooses settings by comparing
 * bsm with looked-up names. For two of those lines it also appends the points to the state's bsg
 * or bsh lists. LXF only holds a designer, a Graphics and a result predicate.
 */
using System;
using System.Drawing;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphDesigner : IDisposable
    {
        /// <summary>
        /// Per-line drawing state: bsm selects the line, bsn counts completed steps, and bso is the
        /// plot state that holds the current and previous point.
        /// </summary>
        private sealed class KXF
        {
            /// <summary>
            /// Compared with looked-up names in DrawSegment; if it matches none of them, nothing is
            /// drawn and no point is recorded.
            /// </summary>
            public string bsm;

            /// <summary>
            /// Starts at zero and rises once per A call, unless an exception is caught first or the
            /// RYH check skips drawing.
            /// </summary>
            public int bsn;

            public IchimokuPlotState bso;

            public KXF()
            {
            }

            /// <summary>
            /// y is baseline minus a scaled delta. If GRH equals the reference exactly, delta is 0
            /// and y is the baseline. Otherwise delta is (value − reference) × C, e.g. baseline
            /// 300, value 12, reference 10, C 5 gives 300 − 10 = 290.
            /// </summary>
            internal void A(ResultData result)
            {
                try
                {
                    IchimokuPlotState state = this.bso;
                    // Baseline is the sum of two helper values taken from bry.
                    float baseline = global::A.FVH.A(this.bso.bsi.bse.bry) + global::A.EVH.A(this.bso.bsi.bse.bry);
                    float delta = global::A.GRH.A(result);
                    float reference = global::A.DVH.A(this.bso.bsi.bse.bry);
                    // The reference goes to UPG by ref and is reloaded at 33, so both UPG calls
                    // start from a fresh DVH value.
                    if (delta - global::A.TGI.A(global::A.UPG.A(ref reference)) != 0f)
                    {
                        float currentValue = global::A.GRH.A(result);
                        reference = global::A.DVH.A(this.bso.bsi.bse.bry);
                        delta = (currentValue - global::A.TGI.A(global::A.UPG.A(ref reference))) * this.bso.C;
                    }
                    else
                    {
                        delta = 0f;
                    }
                    state.A = baseline - delta;
                    // When RYH is true for the new y, no x is computed, nothing is drawn and G/F
                    // keep the last accepted point, although bsn still advances.
                    if (!global::A.RYH.A(this.bso.A))
                    {
                        // x = LXH + bsn × E − E/2. For example, LXH 50, bsn 3 and E 8 give 50 + 24
                        // − 4 = 70.
                        this.bso.D = global::A.LXH.A(this.bso.bsi.bse.bry) + (float)(this.bsn * this.bso.E) - this.bso.E / 2f;
                        // y lies strictly between the caption bound and the client bound. The
                        // previous y F is clamped to whichever bound it passed. If F sits exactly
                        // on a bound, none of the three branches draws.
                        if (this.bso.A > global::A.QZH.A(ref this.bso.bsi.bse.bry.recCaptionCross) && this.bso.A < global::A.QZH.A(ref this.bso.bsi.bse.bry.recClientArea))
                        {
                            if (this.bso.F > global::A.QZH.A(ref this.bso.bsi.bse.bry.recCaptionCross) && this.bso.F < global::A.QZH.A(ref this.bso.bsi.bse.bry.recClientArea))
                            {
                                this.DrawSegment(result, this.bso.A);
                            }
                            else if (this.bso.F < global::A.QZH.A(ref this.bso.bsi.bse.bry.recCaptionCross))
                            {
                                this.bso.F = global::A.QZH.A(ref this.bso.bsi.bse.bry.recCaptionCross);
                                this.DrawSegment(result, this.bso.A);
                            }
                            else if (this.bso.F > global::A.QZH.A(ref this.bso.bsi.bse.bry.recClientArea))
                            {
                                this.bso.F = global::A.QZH.A(ref this.bso.bsi.bse.bry.recClientArea);
                                this.DrawSegment(result, this.bso.A);
                            }
                        }
                        else if (this.bso.A > global::A.QZH.A(ref this.bso.bsi.bse.bry.recClientArea))
                        {
                            if (!(this.bso.F > global::A.QZH.A(ref this.bso.bsi.bse.bry.recClientArea)))
                            {
                                this.DrawSegment(result, global::A.QZH.A(ref this.bso.bsi.bse.bry.recClientArea));
                            }
                        }
                        else if (this.bso.A < global::A.QZH.A(ref this.bso.bsi.bse.bry.recCaptionCross))
                        {
                            // Both ends above the caption are skipped; otherwise the y is clipped
                            // to the caption bottom.
                            if (!(this.bso.F < global::A.QZH.A(ref this.bso.bsi.bse.bry.recCaptionCross)))
                            {
                                this.DrawSegment(result, global::A.QZH.A(ref this.bso.bsi.bse.bry.recCaptionCross));
                            }
                        }
                        // Done after drawing because DrawSegment reads G and F as the segment
                        // start.
                        this.bso.G = this.bso.D;
                        this.bso.F = this.bso.A;
                    }
                    this.bsn++;
                }
                catch (OverflowException overflowException)
                {
                    global::A.SLG.A(Pelralix.TradeTiger.Global.GeneralEvents.Reference, this.bso.bsi.bse.bry, global::A.TLG.A(global::A.VLG.A(overflowException), global::A.JJG.A(45811), this.bso.bsi.bse.bsb, global::A.ULG.A(overflowException)));
                }
                catch (Exception exception)
                {
                    global::A.SLG.A(Pelralix.TradeTiger.Global.GeneralEvents.Reference, this.bso.bsi.bse.bry, global::A.TLG.A(global::A.VLG.A(exception), global::A.JJG.A(45811), this.bso.bsi.bse.bsb, global::A.ULG.A(exception)));
                }
            }

            /// <summary>
            /// Draws one segment from (G, F) to (D, y) in the pen of the line named by bsm;
            /// spanEndY is the y that may be clipped to the client area or caption bottom.
            /// </summary>
            private void DrawSegment(ResultData result, float spanEndY)
            {
                // The method returns without drawing or recording when x is not below the RAI
                // value of the RZH rectangle.
                Rectangle area = global::A.RZH.A(this.bso.bsi.bse.bry);
                if (!(this.bso.D < global::A.RAI.A(ref area)))
                {
                    return;
                }
                // In each branch, TUG and LYG load brz from the line's GPH and IPH values before
                // DMG draws with it. The branch is skipped when HPH is false.
                if (global::A.QNG.A(this.bsm, global::A.JJG.A(42846)))
                {
                    if (global::A.HPH.A(this.bso.bsi.bsd.Tenk))
                    {
                        global::A.TUG.A(this.bso.bsi.bse.brz, global::A.GPH.A(this.bso.bsi.bsd.Tenk));
                        global::A.LYG.A(this.bso.bsi.bse.brz, global::A.GZG.A(global::A.IPH.A(this.bso.bsi.bsd.Tenk)));
                        // This line ends at bso.A and ignores spanEndY, so its end is never
                        // clipped; the same holds for the Kijun and Chiko branches.
                        global::A.DMG.A(this.bso.bsi.bse.bsa, this.bso.bsi.bse.brz, this.bso.G, this.bso.F, this.bso.D, this.bso.A);
                    }
                }
                else if (global::A.QNG.A(this.bsm, global::A.JJG.A(42855)))
                {
                    if (global::A.HPH.A(this.bso.bsi.bsd.Kijun))
                    {
                        global::A.TUG.A(this.bso.bsi.bse.brz, global::A.GPH.A(this.bso.bsi.bsd.Kijun));
                        global::A.LYG.A(this.bso.bsi.bse.brz, global::A.GZG.A(global::A.IPH.A(this.bso.bsi.bsd.Kijun)));
                        global::A.DMG.A(this.bso.bsi.bse.bsa, this.bso.bsi.bse.brz, this.bso.G, this.bso.F, this.bso.D, this.bso.A);
                    }
                }
                else if (global::A.QNG.A(this.bsm, global::A.JJG.A(42879)))
                {
                    if (global::A.HPH.A(this.bso.bsi.bsd.SpanB))
                    {
                        // An empty list with a result index above 1 is seeded with the segment
                        // start at index − 1, so the stored points begin where the drawn segment
                        // does.
                        if (global::A.AOP.A(this.bso.bsg) == 0 && global::A.SVH.A(result) > 1)
                        {
                            IchiMokuData previous = global::A.ZNP.A();
                            global::A.YNP.A(previous, global::A.SVH.A(result) - 1);
                            global::A.XNP.A(previous, new PointF(this.bso.G, this.bso.F));
                            global::A.BOP.A(previous, global::A.COP.A(result));
                            global::A.WNP.A(this.bso.bsg, previous);
                        }
                        global::A.TUG.A(this.bso.bsi.bse.brz, global::A.GPH.A(this.bso.bsi.bsd.SpanB));
                        global::A.LYG.A(this.bso.bsi.bse.brz, global::A.GZG.A(global::A.IPH.A(this.bso.bsi.bsd.SpanB)));
                        // The span lines end at the clipped spanEndY, not at bso.A.
                        global::A.DMG.A(this.bso.bsi.bse.bsa, this.bso.bsi.bse.brz, this.bso.G, this.bso.F, this.bso.D, spanEndY);
                    }
                    // Recorded even when HPH is false, so bsg collects points whether or not the
                    // line is drawn.
                    IchiMokuData current = global::A.ZNP.A();
                    global::A.YNP.A(current, global::A.SVH.A(result));
                    global::A.XNP.A(current, new PointF(this.bso.D, spanEndY));
                    global::A.BOP.A(current, global::A.COP.A(result));
                    global::A.WNP.A(this.bso.bsg, current);
                }
                else if (global::A.QNG.A(this.bsm, global::A.JJG.A(42866)))
                {
                    if (global::A.HPH.A(this.bso.bsi.bsd.SpanA))
                    {
                        // Same seeding as bsg, but without the COP value.
                        if (global::A.AOP.A(this.bso.bsh) == 0 && global::A.SVH.A(result) > 1)
                        {
                            IchiMokuData previous = global::A.ZNP.A();
                            global::A.YNP.A(previous, global::A.SVH.A(result) - 1);
                            global::A.XNP.A(previous, new PointF(this.bso.G, this.bso.F));
                            global::A.WNP.A(this.bso.bsh, previous);
                        }
                        global::A.TUG.A(this.bso.bsi.bse.brz, global::A.GPH.A(this.bso.bsi.bsd.SpanA));
                        global::A.LYG.A(this.bso.bsi.bse.brz, global::A.GZG.A(global::A.IPH.A(this.bso.bsi.bsd.SpanA)));
                        global::A.DMG.A(this.bso.bsi.bse.bsa, this.bso.bsi.bse.brz, this.bso.G, this.bso.F, this.bso.D, spanEndY);
                    }
                    // As with bsg, the point is appended whether or not the line was drawn.
                    IchiMokuData current = global::A.ZNP.A();
                    global::A.YNP.A(current, global::A.SVH.A(result));
                    global::A.XNP.A(current, new PointF(this.bso.D, spanEndY));
                    global::A.WNP.A(this.bso.bsh, current);
                }
                else if (global::A.QNG.A(this.bsm, global::A.JJG.A(42892)) && global::A.HPH.A(this.bso.bsi.bsd.Chiko))
                {
                    global::A.TUG.A(this.bso.bsi.bse.brz, global::A.GPH.A(this.bso.bsi.bsd.Chiko));
                    global::A.LYG.A(this.bso.bsi.bse.brz, global::A.GZG.A(global::A.IPH.A(this.bso.bsi.bsd.Chiko)));
                    global::A.DMG.A(this.bso.bsi.bse.bsa, this.bso.bsi.bse.brz, this.bso.G, this.bso.F, this.bso.D, this.bso.A);
                }
            }
        }

        private sealed partial class LXF
        {
            public Pelralix.TradeTiger.Chart.GraphDesigner bsp;

            public System.Drawing.Graphics bsq;

            public Func<ResultData, bool> bsr;

            public LXF()
            {
            }
        }
    }
}
