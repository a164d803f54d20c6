/*
 * Draws one price panel bar by bar. For each visible index it turns the parent study's
 * Candlestick, Max, Min and Renko series values into pixel rows, clips them to the client area and
 * fills a body between the Candlestick row and the Renko row: green when Renko is above the
 * Candlestick value, red when below. When IsCandleStive is set, the bounds and values are rounded
 * to whole numbers, a Max-to-Min line is drawn under each body, and two brushes made in the method
 * do the filling. Otherwise the series map is copied under a lock and the shared RenkoSBrush is
 * recoloured for each brick, faded when the brick's IsBrickCountLarger flag is set. DAT fills the
 * parent's rcDatr box and writes a DATR study's high-low caption into it, and both methods report
 * errors through GeneralEvents instead of rethrowing.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphDesigner : IDisposable
    {
        // Methods
        private void Candlestick(Graphics g)
        {
            // These start as null so the finally block can tell which GDI objects were really
            // created before an early return or an exception.
            SolidBrush gpen = null;
            SolidBrush spen = null;
            Font font = null;
            SolidBrush brush = null;
            try
            {
                // The cross is drawn before the sentinel check, so it still appears when that
                // check returns before any bar is painted.
                this.Cross(g);
                // Both bounds equal to -9999 mark a range that has not been set. Returning here
                // still runs the finally block, which finds nothing to dispose.
                if ((this.LowerGraph == -9999f) && (this.UpperGraph == -9999f))
                {
                    return;
                }
                bool parentm = this.IsCandleStive;
                bool isRenkoBrickCountLarger = false;
                // The colour grid is painted before the bars so the bars lie on top of it. The
                // matching date columns are painted after the loop.
                if (this.isSelfGraph)
                {
                    this.DrawColorGridAfterGraph(g, GetStudyType(this.parent), parentm);
                    if (this.parent.GraphData.DataType == Constants.GraphDataType.MonetaryMovement)
                    {
                        this.DrawMMToolBar(g);
                    }
                }
                float lx;
                float ctemp;
                float cmax;
                float cmin;
                float lh;
                float dis = 0f;
                float dis1 = 0f;
                float renkoValue = 0f;
                // BarWidth sets both the spacing between bar centres and, through the 40% factor
                // below, the width of each body.
                float penWidth = this.parent.BarWidth;
                string key = "Candlestick";
                string key2 = "Max";
                string key3 = "Min";
                string key4 = "Renko";
                // The fill brushes take the pen colours so the bodies match the green and red
                // lines. sbrush starts as the green brush, so in the rounded mode a first bar
                // whose Renko equals its close fills green.
                brush = new SolidBrush(this.greenPen.Color);
                spen = new SolidBrush(this.redPen.Color);
                SolidBrush sbrush = brush;
                Pen pen = this.greenPen;
                // norm is pixels per value unit, so a value v maps to the row ClientAreaTop +
                // GraphHeight - (v - lower bound) * norm. When UpperGraph equals LowerGraph, the
                // float division gives infinity or NaN instead of throwing.
                float norm = (this.RecClientArea - this.recClientAreaLabel.X) / (this.UpperGraph - this.LowerGraph);
                int vCount = 1;
                if (parent.oCandleStick != null)
                {
                    parent.oCandleStick.dicToolTip.Last();
                }
                if (parentm)
                {
                    double lower;
                    // A lower bound at or below zero is replaced by 0.01 before rounding.
                    // Math.Round on decimal turns 0.01 into 0, so min ends up 0 in that case.
                    if (this.LowerGraph <= 0f)
                    {
                        lower = 0.01;
                    }
                    else
                    {
                        lower = this.LowerGraph;
                    }
                    // Math.Round on decimal uses banker's rounding: 2.5 becomes 2 and 3.5 becomes
                    // 4. The bounds and every series value in this branch are rounded the same way
                    // so they line up. A float-to-decimal cast throws OverflowException for NaN or
                    // out-of-range values, and the general catch reports it.
                    float min = (float)Math.Round((decimal)lower);
                    float max = (float)Math.Round((decimal)this.UpperGraph);
                    // The scale is recomputed from the rounded bounds and replaces the one above.
                    // For example, bounds 100 and 150 over a 200-pixel span give norm 4.
                    norm = (this.RecClientArea - this.recClientAreaLabel.X) / (max - min);
                    // The direct cast throws InvalidCastException when parent is not an IStudy,
                    // and the general catch below handles it.
                    Indicators.IStudy study2 = (Indicators.IStudy)this.parent;
                    // The length of the Max series limits the loop, so an empty Max series draws
                    // no bars.
                    if (study2.Graphs[key2].Count > 0)
                    {
                        // The last index is IndexFirst, clamped to Max.Count - 1. With IndexStart
                        // 10, IndexFirst 60 and 50 Max entries, bars 10 to 49 are drawn. The other
                        // three series are read at the same index. A shorter one throws
                        // ArgumentOutOfRangeException at that bar, and the bars already painted
                        // stay.
                        int last = this.graphData.IndexFirst;
                        if (this.graphData.IndexFirst > (study2.Graphs[key2].Count - 1))
                        {
                            last = study2.Graphs[key2].Count - 1;
                        }
                        for (int i = this.graphData.IndexStart; i <= last; i++)
                        {
                            // vCount starts at 1, so the nth bar is centred at GraphStartX + n *
                            // penWidth - penWidth / 2. With GraphStartX 50 and width 8, the first
                            // bar is at 54 and the second at 62.
                            lx = (this.GraphStartX + (vCount * penWidth)) - (penWidth / 2f);
                            vCount++;
                            // dis1 keeps the rounded close for the colour comparison while dis is
                            // reused for each series in turn.
                            dis = (float)Math.Round((decimal)study2.Graphs[key][i].Result);
                            dis1 = (float)Math.Round((decimal)study2.Graphs[key][i].Result);
                            // The zero test keeps a value equal to min on the baseline even when
                            // norm is infinite, where 0 times infinity would give NaN. For
                            // example, top 10, height 200, min 100, norm 4 and value 130 give 10 +
                            // 200 - 120 = 90. Larger values give smaller rows, higher on screen.
                            ctemp = (this.ClientAreaTop + this.GraphHeight) - (((dis - min) == 0f) ? 0f : ((dis - min) * norm));
                            dis = (float)Math.Round((decimal)study2.Graphs[key2][i].Result);
                            cmax = (this.ClientAreaTop + this.GraphHeight) - (((dis - min) == 0f) ? 0f : ((dis - min) * norm));
                            dis = (float)Math.Round((decimal)study2.Graphs[key3][i].Result);
                            cmin = (this.ClientAreaTop + this.GraphHeight) - (((dis - min) == 0f) ? 0f : ((dis - min) * norm));
                            dis = (float)Math.Round((decimal)study2.Graphs[key4][i].Result);
                            renkoValue = (float)Math.Round((decimal)study2.Graphs[key4][i].Result);
                            lh = (this.ClientAreaTop + this.GraphHeight) - (((dis - min) == 0f) ? 0f : ((dis - min) * norm));
                            dis = (float)Math.Round((decimal)study2.Graphs[key4][(i == 0) ? 0 : (i - 1)].Result);
                            // The body height is taken from the unclipped rows and is at least 1
                            // pixel. A brick whose Renko row and close row nearly coincide
                            // therefore still shows as a thin line.
                            float tempHigh = (Math.Abs(lh - ctemp) < 1f) ? 1f : Math.Abs(lh - ctemp);
                            // Renko above close uses the greenPen colours and Renko below close uses
                            // the redPen colours. When they are equal, the pen and brush from the
                            // previous bar carry over.
                            if (renkoValue > dis1)
                            {
                                pen = this.greenPen;
                                sbrush = brush;
                            }
                            else if (renkoValue < dis1)
                            {
                                pen = this.redPen;
                                sbrush = spen;
                            }
                            // Half the body width is 40% of the bar width, so each body covers 80%
                            // of its slot. Width 8 gives xpoint 3.2 and a body 6.4 wide starting
                            // at lx - 3.2.
                            float xpoint = (penWidth * 40f) / 100f;
                            // Both line ends are held inside ClientAreaTop to Bottom, so a high or
                            // low off the scale is cut at the panel edge.
                            if (cmax > this.RecClientArea.Bottom)
                            {
                                cmax = this.recClientArea.Bottom;
                            }
                            if (cmin > this.RecClientArea.Bottom)
                            {
                                cmin = this.recClientArea.Bottom;
                            }
                            if (cmax < this.ClientAreaTop)
                            {
                                cmax = this.ClientAreaTop;
                            }
                            if (cmin < this.ClientAreaTop)
                            {
                                cmin = this.ClientAreaTop;
                            }
                            // The line is skipped only when both ends are pinned at the top, that
                            // is, when the whole range lies above the visible area.
                            if (cmax != cmin || cmax != this.ClientAreaTop)
                            {
                                // Bars past the right edge are not drawn, but the loop keeps
                                // running.
                                if (lx < this.RecClientArea.Right)
                                {
                                    g.DrawLine(pen, lx, cmax, lx, cmin);
                                }
                            }
                            // The body rows are clamped after the line is drawn. tempHigh still
                            // holds the unclipped height and is recomputed below only when a clamp
                            // moved an end.
                            if (ctemp > this.RecClientArea.Bottom)
                            {
                                ctemp = this.recClientArea.Bottom;
                            }
                            if (lh > this.RecClientArea.Bottom)
                            {
                                lh = this.recClientArea.Bottom;
                            }
                            if (ctemp < this.ClientAreaTop)
                            {
                                ctemp = this.ClientAreaTop;
                            }
                            if (lh < this.ClientAreaTop)
                            {
                                lh = this.ClientAreaTop;
                            }
                            // A larger lh means the Renko row is lower on screen, so the body runs
                            // from ctemp down. For example, ctemp 100 and an unclipped lh of 300
                            // with Bottom 250 clamp lh to 250, and tempHigh drops from 200 to 150.
                            if (lh > ctemp)
                            {
                                if (lh == this.RecClientArea.Bottom)
                                {
                                    tempHigh = (Math.Abs(lh - ctemp) < 1f) ? 1f : Math.Abs(lh - ctemp);
                                }
                                if (ctemp == this.ClientAreaTop)
                                {
                                    tempHigh = (Math.Abs(lh - ctemp) < 1f) ? 1f : Math.Abs(lh - ctemp);
                                }
                                if (lx < this.RecClientArea.Right)
                                {
                                    g.FillRectangle(sbrush, (float)(lx - xpoint), ctemp, xpoint * 2f, tempHigh);
                                }
                            }
                            else if (lh < ctemp)
                            {
                                if (ctemp == this.RecClientArea.Bottom)
                                {
                                    tempHigh = (Math.Abs(lh - ctemp) < 1f) ? 1f : Math.Abs(lh - ctemp);
                                }
                                if (lh == this.ClientAreaTop)
                                {
                                    tempHigh = (Math.Abs(lh - ctemp) < 1f) ? 1f : Math.Abs(lh - ctemp);
                                }
                                if (lx < this.RecClientArea.Right)
                                {
                                    g.FillRectangle(sbrush, (float)(lx - xpoint), lh, xpoint * 2f, tempHigh);
                                }
                            }
                            else
                            {
                                // Rows equal after clipping. If both were pinned to the same edge,
                                // the brick lies wholly outside the panel and gets height 0.
                                // Otherwise neither was clamped, the rows were exactly equal, and
                                // tempHigh is 1, giving a 1-pixel line.
                                if ((ctemp == this.RecClientArea.Bottom) || (lh == this.ClientAreaTop))
                                {
                                    tempHigh = 0f;
                                }
                                if (lx < this.RecClientArea.Right)
                                {
                                    g.FillRectangle(sbrush, (float)(lx - xpoint), lh, xpoint * 2f, tempHigh);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // The as-cast gives null when parent is not an IStudy. Then no bars are drawn,
                    // but the date columns and the label below still are.
                    Indicators.IStudy study = this.parent as Indicators.IStudy;
                    if (study != null)
                    {
                        Dictionary<string, List<ResultData>> graphs;
                        // Only the dictionary is copied under the lock on study.Graphs, so later
                        // key lookups see a fixed key set. The List objects inside are the same
                        // instances. A missing key throws KeyNotFoundException, which the general
                        // catch reports.
                        lock (study.Graphs)
                        {
                            graphs = new Dictionary<string, List<ResultData>>(study.Graphs);
                        }
                        if (graphs[key2].Count > 0)
                        {
                            int last = this.graphData.IndexFirst;
                            if (this.graphData.IndexFirst > (graphs[key2].Count - 1))
                            {
                                last = graphs[key2].Count - 1;
                            }
                            // This is the same index range as the rounded branch, since i < last +
                            // 1 is the same as i <= last.
                            for (int i = this.graphData.IndexStart; i < (last + 1); i++)
                            {
                                lx = (this.GraphStartX + (vCount * penWidth)) - (penWidth / 2f);
                                vCount++;
                                // Values here are not rounded. They map through LowerGraph and the
                                // norm computed at the top.
                                dis = (float)graphs[key][i].Result;
                                dis1 = (float)graphs[key][i].Result;
                                ctemp = (this.ClientAreaTop + this.GraphHeight) - (((dis - this.LowerGraph) == 0f) ? 0f : ((dis - this.LowerGraph) * norm));
                                dis = (float)graphs[key2][i].Result;
                                cmax = (this.ClientAreaTop + this.GraphHeight) - (((dis - this.LowerGraph) == 0f) ? 0f : ((dis - this.LowerGraph) * norm));
                                dis = (float)graphs[key3][i].Result;
                                cmin = (this.ClientAreaTop + this.GraphHeight) - (((dis - this.LowerGraph) == 0f) ? 0f : ((dis - this.LowerGraph) * norm));
                                dis = (float)graphs[key4][i].Result;
                                renkoValue = (float)graphs[key4][i].Result;
                                lh = (this.ClientAreaTop + this.GraphHeight) - (((dis - this.LowerGraph) == 0f) ? 0f : ((dis - this.LowerGraph) * norm));
                                dis = (float)graphs[key4][(i == 0) ? 0 : (i - 1)].Result;
                                // The flag is read per brick and decides whether the fill below is
                                // faded.
                                isRenkoBrickCountLarger = graphs[key4][i].IsBrickCountLarger;
                                float heightt = (Math.Abs(lh - ctemp) < 1f) ? 1f : Math.Abs(lh - ctemp);
                                // In this mode any Renko value that is not above the close,
                                // including an equal one, takes the redPen colour.
                                if (renkoValue > dis1)
                                {
                                    pen = this.greenPen;
                                    // Alpha 120 out of 255 leaves such bricks roughly half
                                    // transparent; other bricks use the fully opaque pen colour.
                                    // RenkoSBrush is a field changed per bar, so after this method
                                    // it holds the last bar's colour.
                                    if (isRenkoBrickCountLarger)
                                    {
                                        this.RenkoSBrush.Color = Color.FromArgb(120, pen.Color.R, pen.Color.G, pen.Color.B);
                                    }
                                    else
                                    {
                                        this.RenkoSBrush.Color = pen.Color;
                                    }
                                    // This mode draws bodies only; no Max-to-Min line is painted
                                    // for any bar.
                                    float xPoint = (penWidth * 40f) / 100f;
                                    if (cmin > this.RecClientArea.Bottom)
                                    {
                                        cmin = this.recClientArea.Bottom;
                                    }
                                    if (cmax > this.RecClientArea.Bottom)
                                    {
                                        cmax = this.recClientArea.Bottom;
                                    }
                                    if (cmin < this.ClientAreaTop)
                                    {
                                        cmin = this.ClientAreaTop;
                                    }
                                    if (cmax < this.ClientAreaTop)
                                    {
                                        cmax = this.ClientAreaTop;
                                    }
                                    if (ctemp > this.RecClientArea.Bottom)
                                    {
                                        ctemp = this.recClientArea.Bottom;
                                    }
                                    if (lh > this.RecClientArea.Bottom)
                                    {
                                        lh = this.recClientArea.Bottom;
                                    }
                                    if (ctemp < this.ClientAreaTop)
                                    {
                                        ctemp = this.ClientAreaTop;
                                    }
                                    if (lh < this.ClientAreaTop)
                                    {
                                        lh = this.ClientAreaTop;
                                    }
                                    // Body placement, the 1-pixel minimum and the recompute after
                                    // clamping follow the same rules as the rounded branch.
                                    if (lh > ctemp)
                                    {
                                        if (lh == this.RecClientArea.Bottom)
                                        {
                                            heightt = (Math.Abs(lh - ctemp) < 1f) ? 1f : Math.Abs(lh - ctemp);
                                        }
                                        if (ctemp == this.ClientAreaTop)
                                        {
                                            heightt = (Math.Abs(lh - ctemp) < 1f) ? 1f : Math.Abs(lh - ctemp);
                                        }
                                        if (lx < this.RecClientArea.Right)
                                        {
                                            g.FillRectangle(this.RenkoSBrush, (float)(lx - xPoint), ctemp, xPoint * 2f, heightt);
                                        }
                                    }
                                    else if (lh < ctemp)
                                    {
                                        if (ctemp == this.RecClientArea.Bottom)
                                        {
                                            heightt = (Math.Abs(lh - ctemp) < 1f) ? 1f : Math.Abs(lh - ctemp);
                                        }
                                        if (lh == this.ClientAreaTop)
                                        {
                                            heightt = (Math.Abs(lh - ctemp) < 1f) ? 1f : Math.Abs(lh - ctemp);
                                        }
                                        if (lx < this.RecClientArea.Right)
                                        {
                                            g.FillRectangle(this.RenkoSBrush, (float)(lx - xPoint), lh, xPoint * 2f, heightt);
                                        }
                                    }
                                    else
                                    {
                                        // When both rows are pinned to the same edge, the brick is
                                        // wholly outside the panel and gets height 0.
                                        if ((ctemp == this.RecClientArea.Bottom) || (lh == this.ClientAreaTop))
                                        {
                                            heightt = 0f;
                                        }
                                        if (lx < this.RecClientArea.Right)
                                        {
                                            g.FillRectangle(this.RenkoSBrush, (float)(lx - xPoint), lh, xPoint * 2f, heightt);
                                        }
                                    }
                                }
                                else
                                {
                                    // This branch mirrors the one above but uses the redPen pen
                                    // colour for falling or equal bricks.
                                    pen = this.redPen;
                                    // Falling bricks use the same fading rule as rising ones, with
                                    // the red pen's colour.
                                    if (isRenkoBrickCountLarger)
                                    {
                                        this.RenkoSBrush.Color = Color.FromArgb(120, pen.Color.R, pen.Color.G, pen.Color.B);
                                    }
                                    else
                                    {
                                        this.RenkoSBrush.Color = pen.Color;
                                    }
                                    float xPoint = (penWidth * 40f) / 100f;
                                    if (cmin > this.RecClientArea.Bottom)
                                    {
                                        cmin = this.recClientArea.Bottom;
                                    }
                                    if (cmax > this.RecClientArea.Bottom)
                                    {
                                        cmax = this.recClientArea.Bottom;
                                    }
                                    if (cmin < this.ClientAreaTop)
                                    {
                                        cmin = this.ClientAreaTop;
                                    }
                                    if (cmax < this.ClientAreaTop)
                                    {
                                        cmax = this.ClientAreaTop;
                                    }
                                    if (ctemp > this.RecClientArea.Bottom)
                                    {
                                        ctemp = this.recClientArea.Bottom;
                                    }
                                    if (lh > this.RecClientArea.Bottom)
                                    {
                                        lh = this.recClientArea.Bottom;
                                    }
                                    if (ctemp < this.ClientAreaTop)
                                    {
                                        ctemp = this.ClientAreaTop;
                                    }
                                    if (lh < this.ClientAreaTop)
                                    {
                                        lh = this.ClientAreaTop;
                                    }
                                    if (lh > ctemp)
                                    {
                                        if (lh == this.RecClientArea.Bottom)
                                        {
                                            heightt = (Math.Abs(lh - ctemp) < 1f) ? 1f : Math.Abs(lh - ctemp);
                                        }
                                        if (ctemp == this.ClientAreaTop)
                                        {
                                            heightt = (Math.Abs(lh - ctemp) < 1f) ? 1f : Math.Abs(lh - ctemp);
                                        }
                                        if (lx < this.RecClientArea.Right)
                                        {
                                            g.FillRectangle(this.RenkoSBrush, (float)(lx - xPoint), ctemp, xPoint * 2f, heightt);
                                        }
                                    }
                                    else if (lh < ctemp)
                                    {
                                        if (ctemp == this.RecClientArea.Bottom)
                                        {
                                            heightt = (Math.Abs(lh - ctemp) < 1f) ? 1f : Math.Abs(lh - ctemp);
                                        }
                                        if (lh == this.ClientAreaTop)
                                        {
                                            heightt = (Math.Abs(lh - ctemp) < 1f) ? 1f : Math.Abs(lh - ctemp);
                                        }
                                        if (lx < this.RecClientArea.Right)
                                        {
                                            g.FillRectangle(this.RenkoSBrush, (float)(lx - xPoint), lh, xPoint * 2f, heightt);
                                        }
                                    }
                                    else
                                    {
                                        if ((ctemp == this.RecClientArea.Bottom) || (lh == this.ClientAreaTop))
                                        {
                                            heightt = 0f;
                                        }
                                        if (lx < this.RecClientArea.Right)
                                        {
                                            g.FillRectangle(this.RenkoSBrush, (float)(lx - xPoint), lh, xPoint * 2f, heightt);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // The date columns are drawn after the bars so their labels sit on top.
                if (this.isSelfGraph)
                {
                    this.DrawColDatesAfterGraph(g, parentm);
                }
                // The label is painted last, over everything. It uses alpha 110 of the subsystem
                // colour and a 10-point Arial font, placed 100 pixels left of centre and 20 pixels
                // above the bottom. Both objects go into the method's locals so the finally block
                // disposes them.
                gpen = new SolidBrush(Color.FromArgb(110, Helpers.GetSubSystemColor.SystemColor));
                font = new Font("Arial", 10f);
                g.DrawString("ds", font, gpen, (this.Width / 2f) - 100f, this.recClientArea.Bottom - 20);
            }
            catch (ArgumentOutOfRangeException exception)
            {
                // ArgumentOutOfRangeException must be caught before ArgumentException because it
                // derives from it. All three handlers report the message and stack trace the same
                // way. Drawing stops at the failing bar and whatever was already painted stays.
                GeneralEvents.Reference.DisplayException(this, exception.Message + " : " + exception.StackTrace);
            }
            catch (ArgumentException exception2)
            {
                GeneralEvents.Reference.DisplayException(this, exception2.Message + " : " + exception2.StackTrace);
            }
            catch (Exception exception3)
            {
                GeneralEvents.Reference.DisplayException(this, exception3.Message + " : " + exception3.StackTrace);
            }
            finally
            {
                // Only objects created in this method are disposed. sbrush is an alias of brush or
                // spen, and the greenPen and redPen pens belong to the designer, so none of those are
                // freed separately.
                if (gpen != null)
                {
                    // This runs on the early sentinel return and after any exception, as well as
                    // on normal completion.
                    gpen.Dispose();
                }
                if (spen != null)
                {
                    spen.Dispose();
                }
                if (font != null)
                {
                    font.Dispose();
                }
                if (brush != null)
                {
                    brush.Dispose();
                }
            }
        }

        /// <summary>
        /// Paints a caption box for a DATR study. It builds a text of the study's short name, high
        /// and low, fills the parent's rcDatr rectangle with a transparent green brush and writes
        /// the text at the rectangle's top-left corner.
        /// </summary>
        private void DAT(Graphics g)
        {
            Font OriginalFont = null;
            try
            {
                // A default DATR supplies the caption values unless the parent's study type is
                // Datr. The direct cast to IStudy throws when parent is not one, and the catch
                // reports it.
                Indicators.DATR GF1 = new Indicators.DATR();
                var thist = this;
                Indicators.IStudy thisStudy = (Indicators.IStudy)thist.parent;
                if (thisStudy.Study == Constants.StudyType.Datr)
                {
                    GF1 = (Indicators.DATR)thisStudy;
                }
                // The caption joins StudyShortName, Constants.VERTICALBAR, "H-L(", High,
                // Constants.MINUSWITHSPACE, Low and ") = " in that order.
                string StringToDisplay = GF1.StudyShortName + Constants.VERTICALBAR + "H-L(" + GF1.High + Constants.MINUSWITHSPACE + GF1.Low + ") = ";
                // The font comes from the subsystem settings. A new one is made on each call and
                // disposed in the finally block.
                OriginalFont = new Font(Helpers.GetSubSystemColor.FontName, Helpers.GetSubSystemColor.FontSize, Helpers.GetSubSystemColor.FontStyle);
                SizeF size1 = g.MeasureString(StringToDisplay, OriginalFont);
                // The box size and the text position both come from parent.rcDatr and do not
                // depend on the measured text.
                g.FillRectangle(GraphContainer.BrushGreenTransparent, parent.rcDatr);
                g.DrawString(StringToDisplay, OriginalFont, GraphContainer.BrushWhite, parent.rcDatr.Location);
            }
            catch (Exception ex)
            {
                // The method name is put in front of the message so the report shows where it came
                // from.
                GeneralEvents.Reference.DisplayException(this, "GraphDesigner.DAT" + ex.Message + ex.StackTrace);
            }
            finally
            {
                if (OriginalFont != null) { OriginalFont.Dispose(); }
            }
        }
    }
}
