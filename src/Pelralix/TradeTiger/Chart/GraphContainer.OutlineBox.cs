/*
 * Draws one rectangle annotation onto a chart, clipping it by hand to the plotting area. DrawBoxIn
 * reads colour, line and glow settings from a RectangleBox into the control's shared pen and
 * brushes, builds the plotting area from the GraphDesigner margins, and draws an optional vertical
 * label beside the start corner. It then picks a branch from the horizontal and vertical order of
 * the two corners and from which corners pass the inside test. Each branch strokes only the edges
 * it treats as visible and, for a glowing box, fills the visible part with a semi-transparent
 * brush. Any exception is recorded through GeneralException rather than propagated.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Pelralix.TradeTiger.Tools;
using System.Drawing.Drawing2D;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer :  System.Windows.Forms.UserControl
    {
        #region



        /// <summary>
        /// Nothing is returned; the only effect is drawing on graphics. The corners (startX,
        /// startY) and (endX, endY) may arrive in any order. Comparing startX with endX and then
        /// startY with endY gives four top-level cases. Equal coordinates fall into the else side
        /// of each comparison, so a zero-width or zero-height box takes the else paths. The pen and
        /// brushes set here keep this box's values after the method returns.
        /// </summary>
        private void DrawBoxIn(Graphics graphics, RectangleBox outlineBox, GraphDesigner graphDesigner, float startX, int startY, float endX, int endY)
        {
            // The rectangle is declared before the try with a default value and is replaced at the
            // start of the try, so every test below uses the margin-based rectangle.
            Rectangle chartBounds = new Rectangle();
            try
            {
                // Read once and reused by every fill call below. A box that is not glowing still
                // gets its outline edges, but no fill is painted anywhere.
                bool isGlowing = outlineBox.IsGlowing();
                // These pen and brush fields belong to the control and are reused across calls, so
                // each call must set colour, width and dash style before drawing. Without this,
                // the box would be drawn with whatever the previous caller left behind.
                transparentOutlinePen.Color = outlineBox.GetForeColor();
                transparentOutlinePen.Width = outlineBox.GetLineWidth();
                transparentOutlinePen.DashStyle = outlineBox.GetLineStyle();
                // This brush takes the fore colour and is used only for the label text. The box
                // interior uses semiTransparentBrush instead.
                transparentBrush.Color = outlineBox.GetForeColor();

                // This scales the back alpha setting by 2.55 and rounds up, so a percentage in the
                // range 0 to 100 maps onto the 0 to 255 alpha range. For example, 50 gives 127.5,
                // which rounds up to 128. 100 gives 255, and 0 gives 0.
                decimal backAlpha = Math.Ceiling((decimal)(outlineBox.GetBackAlphaColor() * 2.55));
                // Color.FromArgb keeps the red, green and blue of the back colour and replaces
                // only its alpha. An alpha outside 0 to 255 makes FromArgb throw
                // ArgumentException. That lands in the catch below before anything is drawn.
                semiTransparentBrush.Color = Color.FromArgb((int)backAlpha, outlineBox.GetBackColor());

                // The rectangle's X and Y come from the left and top margins, and its width and
                // height come from the right and bottom margin values. So chartBounds.Right is
                // LeftMargin plus RightMargin, and chartBounds.Bottom is TopMargin plus
                // BottomMargin. The float margins are truncated to int.
                chartBounds = new Rectangle((int)graphDesigner.LeftMargin, (int)graphDesigner.TopMargin, (int)graphDesigner.RightMargin, (int)graphDesigner.BottomMargin);

                // The label is handled before any of the visibility returns below, so it can
                // appear even when the box itself is then skipped as lying wholly off the area.
                if (outlineBox.ShowText())
                {
                    // Only the measured width is used. It places the text so that it ends one
                    // pixel left of startX.
                    SizeF textSize = GeneralMethods.MeasureVerticalStringSize(graphics, outlineBox.GetText(), outlineFont);

                    // The test point is truncated to int, and Rectangle.Contains is inclusive at
                    // Left and Top and exclusive at Right and Bottom. For example, a text width of
                    // 12 with startX 100.7 gives a test x of 87.7, which becomes 87. With startY
                    // 40 the test y is 41.
                    if (chartBounds.Contains((int)(startX - textSize.Width - 1), startY + 1))
                        GeneralMethods.DrawStringOnVertical(graphics, outlineBox.GetText(), outlineFont, transparentBrush, new PointF(startX - textSize.Width - 1, startY + 1));
                }

                // calculate width and length
                float boxWidth = 0, boxHeight = 0;

                // Selects the horizontal case. Here start is the left corner; the else branch
                // below handles startX greater than or equal to endX, including a zero-width box.
                if (startX < endX)
                {
                    // If both X values lie on the same outer side of the area, no part of the box
                    // can be visible and the method stops. For example, with Left 50 and Right
                    // 650, a box from x 10 to 40 returns here.
                    if ((startX < chartBounds.Left && endX < chartBounds.Left) || (startX > chartBounds.Right && endX > chartBounds.Right)) return;
                    // The same test on the vertical axis. With Top 20 and Bottom 420, a box from y
                    // 430 to 500 returns before any edge or fill is drawn.
                    if ((startY < chartBounds.Top && endY < chartBounds.Top) || (startY > chartBounds.Bottom && endY > chartBounds.Bottom)) return;

                    // DrawRectangle in the both-inside case below is anchored at startY, so in
                    // this branch startY is the smaller y and marks the top edge. That makes
                    // (startX, startY) the top-left corner.
                    if (startY < endY) // start value is less than end value
                    {
                        // Four sub-branches follow: both corners pass PointContainsInChart, both
                        // fail, only the start fails, or only the end fails. Each later branch
                        // draws only some of the four edges.
                        if (PointContainsInChart(chartBounds, startX, startY) && PointContainsInChart(chartBounds, endX, endY)) // if both points inside chart
                        {
                            //draw filled rectangle.
                            boxWidth = Math.Abs(endX - startX) > 0 ? Math.Abs(endX - startX) : 1;
                            // Both differences are positive in this branch: startX < endX, and
                            // startY < endY with integer values gives at least 1. The clamp to a
                            // minimum of 1 only matters in the later branches, where the
                            // coordinates can be equal.
                            boxHeight = Math.Abs(endY - startY) > 0 ? Math.Abs(endY - startY) : 1;

                            // The fill starts one pixel right of and below the corner and is one
                            // pixel narrower and shorter than the box. This keeps it inside the
                            // outline. For example, a corner (50, 20) with width 30 and height 10
                            // fills from (51, 21) at size 29 by 9.
                            if (isGlowing)
                                graphics.FillRectangle(semiTransparentBrush, startX + 1, startY + 1, boxWidth - 1, boxHeight - 1);

                            // The full outline is stroked after the fill, so the pen edges are not
                            // covered by the semi-transparent interior.
                            graphics.DrawRectangle(transparentOutlinePen, startX, startY, boxWidth, boxHeight);

                            // The label is drawn here only when the check near the top of the
                            // method has not already drawn it at the same point.
                            if (outlineBox.ShowText())
                            {
                                SizeF stringSize = GeneralMethods.MeasureVerticalStringSize(graphics, outlineBox.GetText(), outlineFont);
                                if (!chartBounds.Contains((int)(startX - stringSize.Width - 1), startY + 1))
                                    GeneralMethods.DrawStringOnVertical(graphics, outlineBox.GetText(), outlineFont, transparentBrush, new PointF(startX - stringSize.Width - 1, startY + 1));
                            }
                        }
                        else if (!PointContainsInChart(chartBounds, startX, startY) && !PointContainsInChart(chartBounds, endX, endY)) // both points outside chart
                        {
                            // The box encloses the whole area, from beyond the top-left to beyond
                            // the bottom-right. None of its edges can be visible, so only the area
                            // itself is filled, and only when glowing.
                            if (startX < chartBounds.Left && startY < chartBounds.Top && endX > chartBounds.Right && endY > chartBounds.Bottom)
                            {
                                if (isGlowing)
                                    graphics.FillRectangle(semiTransparentBrush, chartBounds);
                                return;
                            }

                            // A start x right of Left means the left edge at startX can fall
                            // inside the area horizontally. The cases below decide which other
                            // edges show.
                            if (startX > chartBounds.Left)
                            {
                                // The box runs from above Top to below Bottom, so its top and
                                // bottom edges are off the area. Only vertical edges can be drawn,
                                // each clipped to the full height of the area.
                                if (startY < chartBounds.Top && endY > chartBounds.Bottom)
                                {
                                    // The right edge at endX is also inside horizontally, so both
                                    // vertical edges are drawn and the fill spans between them.
                                    // For example, with startX 100 and endX 200, the fill starts
                                    // at x 101 and is 99 wide.
                                    if (endX < chartBounds.Right)
                                    {
                                        if (isGlowing)
                                            graphics.FillRectangle(semiTransparentBrush, startX + 1, chartBounds.Top, Math.Abs(startX - endX) - 1, Math.Abs(chartBounds.Top - chartBounds.Bottom) - 1);

                                        graphics.DrawLine(transparentOutlinePen, startX, chartBounds.Top, startX, chartBounds.Bottom);
                                        graphics.DrawLine(transparentOutlinePen, endX, chartBounds.Top, endX, chartBounds.Bottom);
                                        return;
                                    }

                                    // Here endX is at or beyond Right, so the fill runs from
                                    // startX to the right side of the area and only the left edge
                                    // is stroked.
                                    if (isGlowing)
                                        graphics.FillRectangle(semiTransparentBrush, startX + 1, chartBounds.Top, Math.Abs(startX - chartBounds.Right) - 1, Math.Abs(chartBounds.Top - chartBounds.Bottom) - 1);

                                    graphics.DrawLine(transparentOutlinePen, startX, chartBounds.Top, startX, chartBounds.Bottom);
                                    return;
                                }

                                // Execution continues only when startY is above Top and endY is
                                // above Bottom. That means the box enters from above and its
                                // bottom edge crosses the area at endY. Any other layout draws
                                // nothing here.
                                if (startY >= chartBounds.Top || endY >= chartBounds.Bottom) return;

                                // The fill covers the part from the top of the area down to endY
                                // and from startX to the right side of the area.
                                if (isGlowing)
                                    graphics.FillRectangle(semiTransparentBrush, startX, chartBounds.Top, Math.Abs(startX - chartBounds.Right) - 1, Math.Abs(chartBounds.Top - endY) - 1);

                                // The left edge is clipped to start at the top of the area, and
                                // the bottom edge runs only from the right side back to startX. So
                                // this path handles the box as if it extends past the right side.
                                graphics.DrawLine(transparentOutlinePen, startX, chartBounds.Top, startX, endY);
                                graphics.DrawLine(transparentOutlinePen, chartBounds.Right, endY, startX, endY);
                                return;
                            }

                            // A start x exactly equal to Left falls through the test above and
                            // reaches this return, drawing nothing. From here on, startX is
                            // strictly left of the area.
                            if (!(startX < chartBounds.Left)) return;

                            // The box also extends past the right side, so it spans the full width
                            // of the area. Only its horizontal edges can show.
                            if (endX > chartBounds.Right)
                            {
                                // Both horizontal edges lie strictly inside vertically, so each is
                                // stroked across the full width. The fill lies between them,
                                // starting one pixel below the top edge.
                                if (startY > chartBounds.Top && endY < chartBounds.Bottom)
                                {
                                    if (isGlowing)
                                        graphics.FillRectangle(semiTransparentBrush, chartBounds.Left, startY + 1, Math.Abs(chartBounds.Left - chartBounds.Right), Math.Abs(endY - startY) - 1);

                                    graphics.DrawLine(transparentOutlinePen, chartBounds.Left, startY, chartBounds.Right, startY);
                                    graphics.DrawLine(transparentOutlinePen, chartBounds.Left, endY, chartBounds.Right, endY);
                                    return;
                                }

                                // The top edge is above the area and the bottom edge at endY is
                                // inside it. So only the bottom edge is drawn, and the fill runs
                                // from the top of the area down to endY.
                                if (startY < chartBounds.Top && endY > chartBounds.Top && endY < chartBounds.Bottom)
                                {
                                    if (isGlowing)
                                        graphics.FillRectangle(semiTransparentBrush, chartBounds.Left, chartBounds.Top, Math.Abs(chartBounds.Left - chartBounds.Right), Math.Abs(endY - chartBounds.Top));

                                    graphics.DrawLine(transparentOutlinePen, chartBounds.Left, endY, chartBounds.Right, endY);
                                    return;
                                }

                                // Execution continues only when startY lies strictly between Top
                                // and Bottom and endY is below Bottom. In that layout, only the
                                // top edge at startY shows, and the fill runs down to the bottom
                                // of the area.
                                if (startY <= chartBounds.Top || startY >= chartBounds.Bottom || endY <= chartBounds.Bottom) return;

                                if (isGlowing)
                                    graphics.FillRectangle(semiTransparentBrush, chartBounds.Left, startY, Math.Abs(chartBounds.Left - chartBounds.Right), Math.Abs(startY - chartBounds.Bottom));

                                graphics.DrawLine(transparentOutlinePen, chartBounds.Left, startY, chartBounds.Right, startY);
                                return;
                            }

                            // From here the box starts left of the area. A right edge at or beyond
                            // Right reaches this return and draws nothing, so below this point
                            // endX is strictly inside horizontally.
                            if (!(endX < chartBounds.Right)) return;

                            // The box covers the full height and crosses the left side, so only
                            // its right edge at endX is visible. The fill covers from the left
                            // side of the area to endX.
                            if (startY < chartBounds.Top && endY > chartBounds.Bottom)
                            {
                                if (isGlowing)
                                    graphics.FillRectangle(semiTransparentBrush, chartBounds.Left, chartBounds.Top, Math.Abs(chartBounds.Left - endX), Math.Abs(chartBounds.Top - chartBounds.Bottom));

                                graphics.DrawLine(transparentOutlinePen, endX, chartBounds.Top, endX, chartBounds.Bottom);
                                return;
                            }

                            // Execution continues only when startY is strictly inside vertically
                            // and endY is below Bottom. Then the right edge runs from startY down
                            // to the bottom of the area, and the top edge runs from the left side
                            // of the area to endX.
                            if (startY <= chartBounds.Top || startY >= chartBounds.Bottom || endY <= chartBounds.Bottom) return;

                            if (isGlowing)
                                graphics.FillRectangle(semiTransparentBrush, chartBounds.Left, startY, Math.Abs(chartBounds.Left - endX), Math.Abs(startY - chartBounds.Bottom));

                            graphics.DrawLine(transparentOutlinePen, endX, startY, endX, chartBounds.Bottom);
                            graphics.DrawLine(transparentOutlinePen, chartBounds.Left, startY, endX, startY);
                        }
                        else if (!PointContainsInChart(chartBounds, startX, startY))
                        {
                            //draw filled rectangle without one line
                            if (endY < chartBounds.Bottom)
                            {
                                // Reached when only the start corner, top-left here, fails
                                // PointContainsInChart and endY is above the bottom of the area.
                                // The bottom edge at endY can then be drawn; this test separates a
                                // start above the top from a start only to the left.
                                if (startY < chartBounds.Top)
                                {
                                    // The start is both above and left of the area, so the top and
                                    // left edges are hidden. The bottom edge is drawn from the
                                    // left side to endX, and the right edge from the top of the
                                    // area down to endY.
                                    if (startX < chartBounds.Left)
                                    {
                                        graphics.DrawLine(transparentOutlinePen, new Point(chartBounds.Left, endY), new Point((int)endX, endY));
                                        graphics.DrawLine(transparentOutlinePen, new Point((int)endX, chartBounds.Top), new Point((int)endX, endY));

                                        // In this path the fill is painted after the two edges. It
                                        // runs from one pixel inside the area's top-left corner
                                        // towards endX and endY.
                                        if (isGlowing)
                                            graphics.FillRectangle(semiTransparentBrush, chartBounds.X + 1, chartBounds.Y + 1, Math.Abs(endX - chartBounds.X) - 1, Math.Abs(endY - chartBounds.Y) - 1);
                                        return;
                                    }

                                    // With endX past the right side, the bottom edge is drawn from
                                    // the right side of the area back to startX, and the left edge
                                    // from the top of the area down to endY. The right edge is not
                                    // drawn.
                                    if (endX > chartBounds.Right)
                                    {
                                        if (isGlowing)
                                            graphics.FillRectangle(semiTransparentBrush, startX + 1, chartBounds.Top, Math.Abs(startX - chartBounds.Right) - 1, Math.Abs(endY - chartBounds.Top) - 1);

                                        graphics.DrawLine(transparentOutlinePen, new Point(chartBounds.Right, endY), new Point((int)startX, endY));
                                        graphics.DrawLine(transparentOutlinePen, new Point((int)startX, chartBounds.Top), new Point((int)startX, endY));
                                        return;
                                    }

                                    // The start is above the top but inside horizontally, so both
                                    // vertical edges are drawn from the top of the area down to
                                    // endY, together with the bottom edge between them. Only the
                                    // top edge is hidden.
                                    if (isGlowing)
                                        graphics.FillRectangle(semiTransparentBrush, startX + 1, chartBounds.Top, Math.Abs(startX - endX) - 1, Math.Abs(endY - chartBounds.Top) - 1);

                                    graphics.DrawLine(transparentOutlinePen, new Point((int)startX, chartBounds.Top), new Point((int)startX, endY));
                                    graphics.DrawLine(transparentOutlinePen, new Point((int)endX, chartBounds.Top), new Point((int)endX, endY));
                                    graphics.DrawLine(transparentOutlinePen, new Point((int)startX, endY), new Point((int)endX, endY));
                                    return;
                                }

                                // Here startY is not above Top, so the start is off the area only
                                // to the left. If endX is not strictly left of Right, nothing is
                                // drawn.
                                if (!(endX < chartBounds.Right)) return;

                                // The fill begins at the left side of the area and spans to endX
                                // and from startY to endY. The three lines that follow draw the
                                // top, bottom and right edges, leaving out only the left edge.
                                if (isGlowing)
                                    graphics.FillRectangle(semiTransparentBrush, chartBounds.Left, startY + 1, Math.Abs(chartBounds.Left - endX) - 1, Math.Abs(endY - startY) - 1);

                                graphics.DrawLine(transparentOutlinePen, new Point(chartBounds.Left, startY), new Point((int)endX, startY));
                                graphics.DrawLine(transparentOutlinePen, new Point(chartBounds.Left, endY), new Point((int)endX, endY));
                                graphics.DrawLine(transparentOutlinePen, new Point((int)endX, startY), new Point((int)endX, endY));
                            }
                        }
                        else if (!PointContainsInChart(chartBounds, endX, endY))
                        {
                            //draw filled rectangle without one line
                            if (startY < chartBounds.Bottom)
                            {
                                // Reached when only the end corner, bottom-right here, fails the
                                // test and startY is above the bottom of the area. A bottom edge
                                // below the area means the vertical edges must be clipped at
                                // chartBounds.Bottom.
                                if (endY > chartBounds.Bottom)
                                {
                                    // With the start also left of the area, only the top edge from
                                    // the left side to endX and the right edge down to the bottom
                                    // of the area are drawn.
                                    if (startX < chartBounds.Left)
                                    {
                                        if (isGlowing)
                                            graphics.FillRectangle(semiTransparentBrush, chartBounds.Left, startY + 1, Math.Abs(chartBounds.Left - endX) - 1, Math.Abs(startY - chartBounds.Bottom) - 1);

                                        graphics.DrawLine(transparentOutlinePen, new Point(chartBounds.Left, startY), new Point((int)endX, startY));
                                        graphics.DrawLine(transparentOutlinePen, new Point((int)endX, startY), new Point((int)endX, chartBounds.Bottom));
                                    }
                                    else if (endX > chartBounds.Right)
                                    {
                                        // With the end past the right side, the top edge is drawn
                                        // from the right side of the area back to startX, and the
                                        // left edge from startY down to the bottom of the area.
                                        if (isGlowing)
                                            graphics.FillRectangle(semiTransparentBrush, startX + 1, startY + 1, Math.Abs(chartBounds.Right - startX) - 1, Math.Abs(startY - chartBounds.Bottom) - 1);

                                        graphics.DrawLine(transparentOutlinePen, new Point(chartBounds.Right, startY), new Point((int)startX, startY));
                                        graphics.DrawLine(transparentOutlinePen, new Point((int)startX, startY), new Point((int)startX, chartBounds.Bottom));
                                    }
                                    else
                                    {
                                        // Both x values are inside horizontally, so the left and
                                        // right edges run down to the bottom of the area and the
                                        // top edge joins them. Only the bottom edge is hidden.
                                        if (isGlowing)
                                            graphics.FillRectangle(semiTransparentBrush, startX + 1, startY + 1, Math.Abs(endX - startX) - 1, Math.Abs(startY - chartBounds.Bottom) - 1);

                                        graphics.DrawLine(transparentOutlinePen, new Point((int)startX, startY), new Point((int)startX, chartBounds.Bottom));
                                        graphics.DrawLine(transparentOutlinePen, new Point((int)endX, startY), new Point((int)endX, chartBounds.Bottom));
                                        graphics.DrawLine(transparentOutlinePen, new Point((int)startX, startY), new Point((int)endX, startY));
                                    }
                                }
                                else
                                {
                                    // The bottom edge at endY is inside vertically, so the end is
                                    // treated as past the right side. Both horizontal edges run
                                    // from the right side of the area back to startX, and the left
                                    // edge joins them.
                                    if (isGlowing)
                                        graphics.FillRectangle(semiTransparentBrush, startX + 1, startY + 1, Math.Abs(chartBounds.Right - startX) - 1, Math.Abs(endY - startY) - 1);

                                    graphics.DrawLine(transparentOutlinePen, new Point(chartBounds.Right, startY), new Point((int)startX, startY));
                                    graphics.DrawLine(transparentOutlinePen, new Point(chartBounds.Right, endY), new Point((int)startX, endY));
                                    graphics.DrawLine(transparentOutlinePen, new Point((int)startX, startY), new Point((int)startX, endY));
                                }
                            }
                        }
                    }
                    else // start value is greater than end value
                    {
                        // This branch covers startY greater than or equal to endY. The boxes below
                        // are anchored at endY, so (startX, endY) is the top-left corner and
                        // startY is the bottom edge.
                        if (PointContainsInChart(chartBounds, startX, startY) && PointContainsInChart(chartBounds, endX, endY))
                        {
                            //draw filled rectangle.
                            boxWidth = Math.Abs(endX - startX) > 0 ? Math.Abs(endX - startX) : 1;
                            // With startY equal to endY the height difference is 0 and is clamped
                            // to 1. For example, start (100, 60) and end (180, 60) give an outline
                            // 80 wide and 1 high at (100, 60), and a fill of height 0.
                            boxHeight = Math.Abs(endY - startY) > 0 ? Math.Abs(endY - startY) : 1;

                            // The fill is inset by one pixel from the top-left corner (startX,
                            // endY), as in the first both-inside case.
                            if (isGlowing)
                                graphics.FillRectangle(semiTransparentBrush, startX + 1, endY + 1, boxWidth - 1, boxHeight - 1);

                            graphics.DrawRectangle(transparentOutlinePen, startX, endY, boxWidth, boxHeight);

                            if (outlineBox.ShowText())
                            {
                                SizeF stringSize = GeneralMethods.MeasureVerticalStringSize(graphics, outlineBox.GetText(), outlineFont);
                                // This call has no Contains test in front of it. Whenever ShowText
                                // is true, the label is drawn here at the same point used near the
                                // top of the method.
                                GeneralMethods.DrawStringOnVertical(graphics, outlineBox.GetText(), outlineFont, transparentBrush, new PointF(startX - stringSize.Width - 1, startY + 1));
                            }
                        }
                        else if (!PointContainsInChart(chartBounds, startX, startY) && !PointContainsInChart(chartBounds, endX, endY))
                        {
                            // The start is beyond the bottom-left and the end beyond the
                            // top-right, so the box encloses the whole area. Only the area is
                            // filled, and no edge is drawn.
                            if (startX < chartBounds.Left && startY > chartBounds.Bottom && endX > chartBounds.Right && endY < chartBounds.Top)
                            {
                                if (isGlowing)
                                    graphics.FillRectangle(semiTransparentBrush, chartBounds);
                                return;
                            }

                            if (startX > chartBounds.Left)
                            {
                                // The box runs from above Top at endY to below Bottom at startY.
                                // Only vertical edges can show; the test below decides whether the
                                // right edge at endX is one of them.
                                if (endY < chartBounds.Top && startY > chartBounds.Bottom)
                                {
                                    if (endX < chartBounds.Right)
                                    {
                                        // Both vertical edges are inside horizontally. They are
                                        // drawn over the full height of the area, with the fill
                                        // between them.
                                        if (isGlowing)
                                            graphics.FillRectangle(semiTransparentBrush, startX + 1, chartBounds.Top, Math.Abs(startX - endX) - 1, Math.Abs(chartBounds.Top - chartBounds.Bottom) - 1);

                                        graphics.DrawLine(transparentOutlinePen, startX, chartBounds.Top, startX, chartBounds.Bottom);
                                        graphics.DrawLine(transparentOutlinePen, endX, chartBounds.Top, endX, chartBounds.Bottom);
                                        return;
                                    }

                                    // The right edge is at or past the right side, so only the
                                    // left edge at startX is stroked. The fill extends from it to
                                    // the right side of the area.
                                    if (isGlowing)
                                        graphics.FillRectangle(semiTransparentBrush, startX + 1, chartBounds.Top, Math.Abs(startX - chartBounds.Right) - 1, Math.Abs(chartBounds.Top - chartBounds.Bottom) - 1);

                                    graphics.DrawLine(transparentOutlinePen, startX, chartBounds.Top, startX, chartBounds.Bottom);
                                    return;
                                }

                                // Execution continues only when endY, the top edge here, lies
                                // strictly between Top and Bottom and startY is below Bottom. Then
                                // only the top edge and the left edge show.
                                if (endY <= chartBounds.Top || endY >= chartBounds.Bottom || startY <= chartBounds.Bottom) return;

                                // The fill runs from endY down to the bottom of the area and from
                                // startX to the right side.
                                if (isGlowing)
                                    graphics.FillRectangle(semiTransparentBrush, startX + 1, endY, Math.Abs(startX - chartBounds.Right) - 1, Math.Abs(endY - chartBounds.Bottom) - 1);

                                // The left edge runs from the top edge down to the bottom of the
                                // area, and the top edge runs from startX to the right side.
                                graphics.DrawLine(transparentOutlinePen, startX, endY, startX, chartBounds.Bottom);
                                graphics.DrawLine(transparentOutlinePen, startX, endY, chartBounds.Right, endY);
                                return;
                            }

                            // A start x exactly on Left ends the method here without drawing.
                            // Below, startX is strictly left of the area.
                            if (!(startX < chartBounds.Left)) return;

                            // The box spans the full width of the area, so only its horizontal
                            // edges at startY (bottom) and endY (top) can show.
                            if (endX > chartBounds.Right)
                            {
                                // Both horizontal edges are strictly inside vertically, so both
                                // are drawn full width and the fill lies between them.
                                if (endY > chartBounds.Top && startY < chartBounds.Bottom)
                                {
                                    if (isGlowing)
                                        graphics.FillRectangle(semiTransparentBrush, chartBounds.Left, endY + 1, Math.Abs(chartBounds.Left - chartBounds.Right), Math.Abs(endY - startY) - 1);

                                    graphics.DrawLine(transparentOutlinePen, chartBounds.Left, startY, chartBounds.Right, startY);
                                    graphics.DrawLine(transparentOutlinePen, chartBounds.Left, endY, chartBounds.Right, endY);
                                    return;
                                }

                                // The top edge is above the area and the bottom edge at startY is
                                // inside it. So only the bottom edge is drawn, and the fill runs
                                // from the top of the area down to startY.
                                if (endY < chartBounds.Top && startY > chartBounds.Top && startY < chartBounds.Bottom)
                                {
                                    if (isGlowing)
                                        graphics.FillRectangle(semiTransparentBrush, chartBounds.Left, chartBounds.Top, Math.Abs(chartBounds.Left - chartBounds.Right), Math.Abs(startY - chartBounds.Top));

                                    graphics.DrawLine(transparentOutlinePen, chartBounds.Left, startY, chartBounds.Right, startY);
                                    return;
                                }

                                // Execution continues only when endY is strictly inside vertically
                                // and startY is below Bottom. Then only the top edge at endY is
                                // drawn, and the fill runs down to the bottom of the area.
                                if (endY <= chartBounds.Top || endY >= chartBounds.Bottom || startY <= chartBounds.Bottom) return;

                                if (isGlowing)
                                    graphics.FillRectangle(semiTransparentBrush, chartBounds.Left, endY, Math.Abs(chartBounds.Left - chartBounds.Right), Math.Abs(endY - chartBounds.Bottom));

                                graphics.DrawLine(transparentOutlinePen, chartBounds.Left, endY, chartBounds.Right, endY);
                                return;
                            }

                            // From here the box starts left of the area. A right edge at or past
                            // Right returns without drawing.
                            if (!(endX < chartBounds.Right)) return;

                            // The box covers the full height, so only the right edge at endX
                            // shows. The fill spans from the left side of the area to endX.
                            if (startY > chartBounds.Bottom && endY < chartBounds.Top)
                            {
                                if (isGlowing)
                                    graphics.FillRectangle(semiTransparentBrush, chartBounds.Left, chartBounds.Top, Math.Abs(chartBounds.Left - endX), Math.Abs(chartBounds.Top - chartBounds.Bottom));

                                graphics.DrawLine(transparentOutlinePen, endX, chartBounds.Top, endX, chartBounds.Bottom);
                                return;
                            }

                            // Execution continues only when startY, the bottom edge, is strictly
                            // inside vertically and endY is above Top. Then the right edge runs
                            // from startY up to the top of the area, and the bottom edge runs from
                            // the left side to endX.
                            if (startY <= chartBounds.Top || startY >= chartBounds.Bottom || endY >= chartBounds.Top) return;

                            if (isGlowing)
                                graphics.FillRectangle(semiTransparentBrush, chartBounds.Left, chartBounds.Top, Math.Abs(endX - chartBounds.Left) - 1, Math.Abs(startY - chartBounds.Top) - 1);

                            graphics.DrawLine(transparentOutlinePen, endX, startY, endX, chartBounds.Top);
                            graphics.DrawLine(transparentOutlinePen, chartBounds.Left, startY, endX, startY);
                        }
                        else if (!PointContainsInChart(chartBounds, startX, startY))
                        {
                            //draw filled rectangle without one line
                            if (endY < chartBounds.Bottom)
                            {
                                // Reached when only the start corner, bottom-left here, fails the
                                // test and endY is above the bottom of the area. A start below the
                                // bottom hides the bottom edge, so the vertical edges are clipped
                                // at chartBounds.Bottom.
                                if (startY > chartBounds.Bottom)
                                {
                                    // The start is also left of the area, so only the top edge
                                    // from the left side to endX and the right edge from the
                                    // bottom of the area up to endY are drawn.
                                    if (startX < chartBounds.Left)
                                    {
                                        if (isGlowing)
                                            graphics.FillRectangle(semiTransparentBrush, chartBounds.Left, endY + 1, Math.Abs(endX - chartBounds.Left) - 1, Math.Abs(endY - chartBounds.Bottom) - 1);

                                        graphics.DrawLine(transparentOutlinePen, new Point(chartBounds.Left, endY), new Point((int)endX, endY));
                                        graphics.DrawLine(transparentOutlinePen, new Point((int)endX, chartBounds.Bottom), new Point((int)endX, endY));
                                        return;
                                    }

                                    // With endX past the right side, the top edge runs from the
                                    // right side back to startX, and the left edge runs from the
                                    // bottom of the area up to endY.
                                    if (endX > chartBounds.Right)
                                    {
                                        if (isGlowing)
                                            graphics.FillRectangle(semiTransparentBrush, startX + 1, endY + 1, Math.Abs(chartBounds.Right - startX) - 1, Math.Abs(endY - chartBounds.Bottom) - 1);

                                        graphics.DrawLine(transparentOutlinePen, new Point(chartBounds.Right, endY), new Point((int)startX, endY));
                                        graphics.DrawLine(transparentOutlinePen, new Point((int)startX, chartBounds.Bottom), new Point((int)startX, endY));
                                        return;
                                    }

                                    // Both x values are inside horizontally, so both vertical
                                    // edges rise from the bottom of the area to endY and the top
                                    // edge joins them.
                                    if (isGlowing)
                                        graphics.FillRectangle(semiTransparentBrush, startX + 1, endY + 1, Math.Abs(endX - startX) - 1, Math.Abs(endY - chartBounds.Bottom) - 1);

                                    graphics.DrawLine(transparentOutlinePen, new Point((int)startX, chartBounds.Bottom), new Point((int)startX, endY));
                                    graphics.DrawLine(transparentOutlinePen, new Point((int)endX, chartBounds.Bottom), new Point((int)endX, endY));
                                    graphics.DrawLine(transparentOutlinePen, new Point((int)startX, endY), new Point((int)endX, endY));
                                    return;
                                }

                                // Here startY is not below the bottom, so the start is off the
                                // area only to the left. A right edge not strictly inside
                                // horizontally leaves nothing drawn.
                                if (!(endX < chartBounds.Right)) return;

                                // The fill starts at the left side of the area. The lines that
                                // follow draw the bottom, top and right edges, each starting from
                                // the left side where the box is cut off.
                                if (isGlowing)
                                    graphics.FillRectangle(semiTransparentBrush, chartBounds.Left, endY + 1, Math.Abs(endX - chartBounds.Left) - 1, Math.Abs(endY - startY) - 1);

                                graphics.DrawLine(transparentOutlinePen, new Point(chartBounds.Left, startY), new Point((int)endX, startY));
                                graphics.DrawLine(transparentOutlinePen, new Point(chartBounds.Left, endY), new Point((int)endX, endY));
                                graphics.DrawLine(transparentOutlinePen, new Point((int)endX, startY), new Point((int)endX, endY));
                            }
                        }
                        else if (!PointContainsInChart(chartBounds, endX, endY))
                        {
                            //draw filled rectangle without one line
                            if (startY < chartBounds.Bottom)
                            {
                                // Reached when only the end corner, top-right here, fails the test
                                // and the bottom edge at startY is above Bottom. A top edge above
                                // the area means the vertical edges are clipped at
                                // chartBounds.Top.
                                if (endY < chartBounds.Top)
                                {
                                    // The start is also left of the area, so the bottom edge runs
                                    // from the left side to endX and the right edge runs from
                                    // startY up to the top of the area.
                                    if (startX < chartBounds.Left)
                                    {
                                        if (isGlowing)
                                            graphics.FillRectangle(semiTransparentBrush, chartBounds.Left, chartBounds.Top, Math.Abs(endX - chartBounds.Left) - 1, Math.Abs(chartBounds.Top - startY) - 1);

                                        graphics.DrawLine(transparentOutlinePen, new Point(chartBounds.Left, startY), new Point((int)endX, startY));
                                        graphics.DrawLine(transparentOutlinePen, new Point((int)endX, startY), new Point((int)endX, chartBounds.Top));
                                    }
                                    else if (endX > chartBounds.Right)
                                    {
                                        // With endX past the right side, the bottom edge runs from
                                        // the right side back to startX, and the left edge rises
                                        // from startY to the top of the area.
                                        if (isGlowing)
                                            graphics.FillRectangle(semiTransparentBrush, startX + 1, chartBounds.Top, Math.Abs(startX - chartBounds.Right) - 1, Math.Abs(chartBounds.Top - startY) - 1);

                                        graphics.DrawLine(transparentOutlinePen, new Point(chartBounds.Right, startY), new Point((int)startX, startY));
                                        graphics.DrawLine(transparentOutlinePen, new Point((int)startX, startY), new Point((int)startX, chartBounds.Top));
                                    }
                                    else
                                    {
                                        // Both vertical edges are inside horizontally. They run
                                        // from startY up to the top of the area, and the bottom
                                        // edge joins them.
                                        if (isGlowing)
                                            graphics.FillRectangle(semiTransparentBrush, startX + 1, chartBounds.Top, Math.Abs(endX - startX) - 1, Math.Abs(chartBounds.Top - startY) - 1);

                                        graphics.DrawLine(transparentOutlinePen, new Point((int)startX, startY), new Point((int)startX, chartBounds.Top));
                                        graphics.DrawLine(transparentOutlinePen, new Point((int)endX, startY), new Point((int)endX, chartBounds.Top));
                                        graphics.DrawLine(transparentOutlinePen, new Point((int)startX, startY), new Point((int)endX, startY));
                                    }
                                }
                                else
                                {
                                    // The top edge at endY is inside vertically, so the end is
                                    // treated as past the right side. Both horizontal edges run
                                    // from the right side back to startX, and the left edge joins
                                    // them.
                                    if (isGlowing)
                                        graphics.FillRectangle(semiTransparentBrush, startX + 1, endY + 1, Math.Abs(chartBounds.Right - startX) - 1, Math.Abs(endY - startY) - 1);

                                    graphics.DrawLine(transparentOutlinePen, new Point(chartBounds.Right, startY), new Point((int)startX, startY));
                                    graphics.DrawLine(transparentOutlinePen, new Point(chartBounds.Right, endY), new Point((int)startX, endY));
                                    graphics.DrawLine(transparentOutlinePen, new Point((int)startX, startY), new Point((int)startX, endY));
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Here startX is greater than or equal to endX, so endX is the left side and
                    // startX the right. The same whole-box-off-area returns are applied before any
                    // drawing.
                    if ((startX < chartBounds.Left && endX < chartBounds.Left) || (startX > chartBounds.Right && endX > chartBounds.Right)) return;
                    if ((startY < chartBounds.Top && endY < chartBounds.Top) || (startY > chartBounds.Bottom && endY > chartBounds.Bottom)) return;

                    // In this branch startY < endY with endX on the left, so the boxes below are
                    // anchored at (endX, startY) as the top-left corner.
                    if (startY < endY)
                    {
                        // In this half the end corner is tested with Rectangle.Contains on the
                        // truncated endX, not with PointContainsInChart. Contains is inclusive at
                        // Left and Top and exclusive at Right and Bottom.
                        if (PointContainsInChart(chartBounds, startX, startY) && chartBounds.Contains((int)endX, endY))
                        {
                            //draw filled rectangle.
                            boxWidth = Math.Abs(endX - startX) > 0 ? Math.Abs(endX - startX) : 1;
                            // Equal x values reach this half, giving a width difference of 0 that
                            // is clamped to 1. For example, start and end x both 120 with y 30 and
                            // 90 give an outline 1 wide and 60 high at (120, 30).
                            boxHeight = Math.Abs(endY - startY) > 0 ? Math.Abs(endY - startY) : 1;

                            // The fill and outline are anchored at endX, the left side in this
                            // half, and at startY, the top.
                            if (isGlowing)
                                graphics.FillRectangle(semiTransparentBrush, endX + 1, startY + 1, boxWidth - 1, boxHeight - 1);

                            graphics.DrawRectangle(transparentOutlinePen, endX, startY, boxWidth, boxHeight);

                            if (outlineBox.ShowText())
                            {
                                SizeF stringSize = GeneralMethods.MeasureVerticalStringSize(graphics, outlineBox.GetText(), outlineFont);
                                // The label is placed against startX, which in this half is the
                                // right side of the box, and again has no Contains test in front
                                // of it.
                                GeneralMethods.DrawStringOnVertical(graphics, outlineBox.GetText(), outlineFont, transparentBrush, new PointF(startX - stringSize.Width - 1, startY + 1));
                            }
                        }
                        else if (!PointContainsInChart(chartBounds, startX, startY) && !chartBounds.Contains((int)endX, endY))
                        {
                            // The end is beyond the bottom-left and the start beyond the
                            // top-right, so the box encloses the area. Only the area is filled.
                            if (endX < chartBounds.Left && startY < chartBounds.Top && startX > chartBounds.Right && endY > chartBounds.Bottom)
                            {
                                if (isGlowing)
                                    graphics.FillRectangle(semiTransparentBrush, chartBounds);
                                return;
                            }

                            // A left edge at endX right of Left can be inside horizontally. The
                            // tests below decide which other edges show.
                            if (endX > chartBounds.Left)
                            {
                                if (startY < chartBounds.Top && endY > chartBounds.Bottom)
                                {
                                    // The box covers the full height. When the right edge at
                                    // startX is also inside horizontally, both vertical edges are
                                    // drawn with the fill between them.
                                    if (startX < chartBounds.Right)
                                    {
                                        if (isGlowing)
                                            graphics.FillRectangle(semiTransparentBrush, endX + 1, chartBounds.Top, Math.Abs(startX - endX) - 1, Math.Abs(chartBounds.Top - chartBounds.Bottom) - 1);

                                        graphics.DrawLine(transparentOutlinePen, startX, chartBounds.Top, startX, chartBounds.Bottom);
                                        graphics.DrawLine(transparentOutlinePen, endX, chartBounds.Top, endX, chartBounds.Bottom);
                                        return;
                                    }

                                    // The right edge is at or past the right side, so only the
                                    // left edge at endX is stroked. The fill runs from it to the
                                    // right side of the area.
                                    if (isGlowing)
                                        graphics.FillRectangle(semiTransparentBrush, endX + 1, chartBounds.Top, Math.Abs(endX - chartBounds.Right) - 1, Math.Abs(chartBounds.Top - chartBounds.Bottom) - 1);

                                    graphics.DrawLine(transparentOutlinePen, endX, chartBounds.Top, endX, chartBounds.Bottom);
                                    return;
                                }

                                // Execution continues only when startY, the top edge, is strictly
                                // inside vertically and endY is below Bottom. Then the left edge
                                // runs from the bottom of the area up to startY, and the top edge
                                // runs from the right side to endX.
                                if (startY <= chartBounds.Top || startY >= chartBounds.Bottom || endY <= chartBounds.Bottom) return;

                                if (isGlowing)
                                    graphics.FillRectangle(semiTransparentBrush, endX, startY, Math.Abs(endX - chartBounds.Right) - 1, Math.Abs(chartBounds.Bottom - startY) - 1);

                                graphics.DrawLine(transparentOutlinePen, endX, chartBounds.Bottom, endX, startY);
                                graphics.DrawLine(transparentOutlinePen, chartBounds.Right, startY, endX, startY);
                                return;
                            }

                            // An endX exactly on Left reaches this return and draws nothing.
                            // Below, the left edge is strictly left of the area.
                            if (!(endX < chartBounds.Left)) return;

                            // The box also extends past the right side, so it spans the full
                            // width. Only its horizontal edges at startY (top) and endY (bottom)
                            // can show.
                            if (startX > chartBounds.Right)
                            {
                                if (startY > chartBounds.Top && endY < chartBounds.Bottom)
                                {
                                    // Both horizontal edges are strictly inside vertically. Each
                                    // is drawn full width, with the fill between them.
                                    if (isGlowing)
                                        graphics.FillRectangle(semiTransparentBrush, chartBounds.Left, startY + 1, Math.Abs(chartBounds.Left - chartBounds.Right), Math.Abs(endY - startY) - 1);

                                    graphics.DrawLine(transparentOutlinePen, chartBounds.Left, startY, chartBounds.Right, startY);
                                    graphics.DrawLine(transparentOutlinePen, chartBounds.Left, endY, chartBounds.Right, endY);
                                    return;
                                }

                                if (startY < chartBounds.Top && endY > chartBounds.Top && endY < chartBounds.Bottom)
                                {
                                    // The top is above the area and the bottom at endY is inside
                                    // it. So only the bottom edge is drawn, with the fill from the
                                    // top of the area down to endY.
                                    if (isGlowing)
                                        graphics.FillRectangle(semiTransparentBrush, chartBounds.Left, chartBounds.Top, Math.Abs(chartBounds.Left - chartBounds.Right), Math.Abs(endY - chartBounds.Top));

                                    graphics.DrawLine(transparentOutlinePen, chartBounds.Left, endY, chartBounds.Right, endY);
                                    return;
                                }

                                // Execution continues only when startY is strictly inside
                                // vertically and endY is below Bottom. Then only the top edge at
                                // startY is drawn, and the fill runs to the bottom of the area.
                                if (startY <= chartBounds.Top || startY >= chartBounds.Bottom || endY <= chartBounds.Bottom) return;

                                if (isGlowing)
                                    graphics.FillRectangle(semiTransparentBrush, chartBounds.Left, startY, Math.Abs(chartBounds.Left - chartBounds.Right), Math.Abs(startY - chartBounds.Bottom));

                                graphics.DrawLine(transparentOutlinePen, chartBounds.Left, startY, chartBounds.Right, startY);
                                return;
                            }

                            // The box starts left of the area. A right edge at startX that is not
                            // strictly left of Right returns without drawing.
                            if (!(startX < chartBounds.Right)) return;

                            // The box covers the full height, so only the right edge at startX is
                            // visible. The fill covers from the left side of the area to startX.
                            if (startY < chartBounds.Top && endY > chartBounds.Bottom)
                            {
                                if (isGlowing)
                                    graphics.FillRectangle(semiTransparentBrush, chartBounds.Left, chartBounds.Top, Math.Abs(chartBounds.Left - startX), Math.Abs(chartBounds.Top - chartBounds.Bottom));

                                graphics.DrawLine(transparentOutlinePen, startX, chartBounds.Top, startX, chartBounds.Bottom);
                                return;
                            }

                            // Execution continues only when startY is above Top and endY lies
                            // strictly inside vertically. Then the right edge runs from endY up to
                            // the top of the area, and the bottom edge runs from the left side to
                            // startX.
                            if (startY >= chartBounds.Top || endY >= chartBounds.Bottom || endY <= chartBounds.Top) return;

                            if (isGlowing)
                                graphics.FillRectangle(semiTransparentBrush, chartBounds.Left, chartBounds.Top, Math.Abs(chartBounds.Left - startX), Math.Abs(endY - chartBounds.Top));

                            graphics.DrawLine(transparentOutlinePen, startX, endY, startX, chartBounds.Top);
                            graphics.DrawLine(transparentOutlinePen, chartBounds.Left, endY, startX, endY);
                        }
                        else if (!PointContainsInChart(chartBounds, startX, startY))
                        {
                            //draw filled rectangle without one line
                            if (startX > chartBounds.Right && startY < chartBounds.Top)
                            {
                                // Reached when the start corner, top-right here, fails
                                // PointContainsInChart. When it lies past the right side and above
                                // the top, only the bottom edge from the right side to endX and
                                // the left edge from endY up to the top of the area are drawn.
                                if (isGlowing)
                                    graphics.FillRectangle(semiTransparentBrush, endX + 1, chartBounds.Top, Math.Abs(endX - chartBounds.Right) - 1, Math.Abs(endY - chartBounds.Top) - 1);

                                graphics.DrawLine(transparentOutlinePen, new Point(chartBounds.Right, endY), new Point((int)endX, endY));
                                graphics.DrawLine(transparentOutlinePen, new Point((int)endX, endY), new Point((int)endX, chartBounds.Top));
                                return;
                            }

                            if (startX > chartBounds.Right && startY > chartBounds.Top)
                            {
                                // With the start past the right side but not above the top, both
                                // horizontal edges run from the right side of the area back to
                                // endX, and the left edge joins them.
                                if (isGlowing)
                                    graphics.FillRectangle(semiTransparentBrush, endX + 1, startY + 1, Math.Abs(endX - chartBounds.Right) - 1, Math.Abs(endY - startY) - 1);

                                graphics.DrawLine(transparentOutlinePen, new Point(chartBounds.Right, startY), new Point((int)endX, startY));
                                graphics.DrawLine(transparentOutlinePen, new Point(chartBounds.Right, endY), new Point((int)endX, endY));
                                graphics.DrawLine(transparentOutlinePen, new Point((int)endX, startY), new Point((int)endX, endY));
                                return;
                            }

                            if (endY > chartBounds.Top && endY < chartBounds.Bottom)
                            {
                                // Otherwise the start is treated as above the top. When endY is
                                // strictly inside vertically, both vertical edges rise from endY
                                // to the top of the area and the bottom edge joins them; other
                                // layouts draw nothing.
                                if (isGlowing)
                                    graphics.FillRectangle(semiTransparentBrush, endX + 1, chartBounds.Top, Math.Abs(endX - startX) - 1, Math.Abs(endY - chartBounds.Top) - 1);

                                graphics.DrawLine(transparentOutlinePen, new Point((int)endX, endY), new Point((int)endX, chartBounds.Top));
                                graphics.DrawLine(transparentOutlinePen, new Point((int)startX, endY), new Point((int)startX, chartBounds.Top));
                                graphics.DrawLine(transparentOutlinePen, new Point((int)startX, endY), new Point((int)endX, endY));
                            }
                        }
                        else if (!chartBounds.Contains((int)endX, endY))
                        {
                            //draw filled rectangle without one line
                            if (endX > chartBounds.Left)
                            {
                                // Reached when only the end corner, bottom-left here, fails
                                // Contains. A left edge right of Left is visible; when startX is
                                // also left of Right, both vertical edges run from startY down to
                                // the bottom of the area.
                                if (startX < chartBounds.Right)
                                {
                                    if (isGlowing)
                                        graphics.FillRectangle(semiTransparentBrush, endX + 1, startY + 1, Math.Abs(endX - startX) - 1, Math.Abs(chartBounds.Bottom - startY) - 1);

                                    graphics.DrawLine(transparentOutlinePen, new Point((int)startX, startY), new Point((int)startX, chartBounds.Bottom));
                                    graphics.DrawLine(transparentOutlinePen, new Point((int)endX, startY), new Point((int)endX, chartBounds.Bottom));
                                    graphics.DrawLine(transparentOutlinePen, new Point((int)startX, startY), new Point((int)endX, startY));
                                }
                                else
                                {
                                    // With the right edge at or past Right, this path draws the
                                    // top edge from the right side to endX and the left edge from
                                    // the bottom of the area up to startY. It has no fill call, so
                                    // a glowing box gets no fill here.
                                    graphics.DrawLine(transparentOutlinePen, new Point(chartBounds.Right, startY), new Point((int)endX, startY));
                                    graphics.DrawLine(transparentOutlinePen, new Point((int)endX, chartBounds.Bottom), new Point((int)endX, startY));
                                }
                            }
                            else if (startY < chartBounds.Bottom)
                            {
                                // The left edge is at or left of Left. Drawing happens only when
                                // startY, the top edge, lies strictly inside vertically.
                                if (startY > chartBounds.Top)
                                {
                                    // With the bottom below the area, only the top edge from the
                                    // left side to startX and the right edge from the bottom of
                                    // the area up to startY are drawn.
                                    if (endY > chartBounds.Bottom)
                                    {
                                        if (isGlowing)
                                            graphics.FillRectangle(semiTransparentBrush, chartBounds.Left, startY + 1, Math.Abs(chartBounds.Left - startX) - 1, Math.Abs(chartBounds.Bottom - startY) - 1);

                                        graphics.DrawLine(transparentOutlinePen, new Point(chartBounds.Left, startY), new Point((int)startX, startY));
                                        graphics.DrawLine(transparentOutlinePen, new Point((int)startX, chartBounds.Bottom), new Point((int)startX, startY));
                                    }
                                    else
                                    {
                                        // The bottom edge at endY is inside vertically, so both
                                        // horizontal edges run from the left side to startX and
                                        // the right edge joins them.
                                        if (isGlowing)
                                            graphics.FillRectangle(semiTransparentBrush, chartBounds.Left, startY + 1, Math.Abs(startX - chartBounds.Left) - 1, Math.Abs(endY - startY) - 1);

                                        graphics.DrawLine(transparentOutlinePen, new Point(chartBounds.Left, startY), new Point((int)startX, startY));
                                        graphics.DrawLine(transparentOutlinePen, new Point(chartBounds.Left, endY), new Point((int)startX, endY));
                                        graphics.DrawLine(transparentOutlinePen, new Point((int)startX, startY), new Point((int)startX, endY));
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // This last case has startX >= endX and startY >= endY, so the end corner
                        // (endX, endY) is the top-left and the start corner is the bottom-right.
                        if (PointContainsInChart(chartBounds, startX, startY) && PointContainsInChart(chartBounds, endX, endY))
                        {
                            //draw filled rectangle.
                            boxWidth = Math.Abs(endX - startX) > 0 ? Math.Abs(endX - startX) : 1;
                            // When both corners are the same point both differences are 0 and
                            // clamp to 1. For example, start and end at (40, 25) give a 1 by 1
                            // outline at (40, 25) and a fill of size 0 by 0 at (41, 26).
                            boxHeight = Math.Abs(endY - startY) > 0 ? Math.Abs(endY - startY) : 1;

                            if (isGlowing)
                                graphics.FillRectangle(semiTransparentBrush, endX + 1, endY + 1, boxWidth - 1, boxHeight - 1);

                            graphics.DrawRectangle(transparentOutlinePen, endX, endY, boxWidth, boxHeight);

                            if (outlineBox.ShowText())
                            {
                                SizeF stringSize = GeneralMethods.MeasureVerticalStringSize(graphics, outlineBox.GetText(), outlineFont);
                                // The label is again placed against startX, which is the right
                                // side of the box here, with no Contains test in front of it.
                                GeneralMethods.DrawStringOnVertical(graphics, outlineBox.GetText(), outlineFont, transparentBrush, new PointF(startX - stringSize.Width - 1, startY + 1));
                            }
                        }
                        else if (!PointContainsInChart(chartBounds, startX, startY) && !chartBounds.Contains((int)endX, endY))
                        {
                            // The end is beyond the top-left and the start beyond the
                            // bottom-right, so the box encloses the area. Only the area is filled.
                            if (endX < chartBounds.Left && endY < chartBounds.Top && startX > chartBounds.Right && startY > chartBounds.Bottom)
                            {
                                if (isGlowing)
                                    graphics.FillRectangle(semiTransparentBrush, chartBounds);
                                return;
                            }

                            if (endX > chartBounds.Left)
                            {
                                // The box runs from above Top at endY to below Bottom at startY.
                                // Only vertical edges can show, clipped to the full height of the
                                // area.
                                if (endY < chartBounds.Top && startY > chartBounds.Bottom)
                                {
                                    if (startX < chartBounds.Right)
                                    {
                                        if (isGlowing)
                                            graphics.FillRectangle(semiTransparentBrush, endX + 1, chartBounds.Top, Math.Abs(startX - endX) - 1, Math.Abs(chartBounds.Top - chartBounds.Bottom) - 1);

                                        graphics.DrawLine(transparentOutlinePen, startX, chartBounds.Top, startX, chartBounds.Bottom);
                                        graphics.DrawLine(transparentOutlinePen, endX, chartBounds.Top, endX, chartBounds.Bottom);
                                        return;
                                    }

                                    // The right edge is at or past the right side, so only the
                                    // left edge at endX is drawn. The fill extends from it to the
                                    // right side.
                                    if (isGlowing)
                                        graphics.FillRectangle(semiTransparentBrush, endX + 1, chartBounds.Top, Math.Abs(endX - chartBounds.Right) - 1, Math.Abs(chartBounds.Top - chartBounds.Bottom) - 1);

                                    graphics.DrawLine(transparentOutlinePen, endX, chartBounds.Top, endX, chartBounds.Bottom);
                                    return;
                                }

                                // Execution continues only when startY, the bottom edge, is
                                // strictly inside vertically and endY is above Top. Then the left
                                // edge runs from the top of the area down to startY, and the
                                // bottom edge runs from the right side to endX.
                                if (startY <= chartBounds.Top || startY >= chartBounds.Bottom || endY >= chartBounds.Top) return;

                                if (isGlowing)
                                    graphics.FillRectangle(semiTransparentBrush, endX, chartBounds.Top, Math.Abs(endX - chartBounds.Right) - 1, Math.Abs(chartBounds.Top - startY) - 1);

                                graphics.DrawLine(transparentOutlinePen, endX, chartBounds.Top, endX, startY);
                                graphics.DrawLine(transparentOutlinePen, chartBounds.Right, startY, endX, startY);
                                return;
                            }

                            // An endX exactly on Left reaches this return with nothing drawn.
                            // Below, the left edge is strictly left of the area.
                            if (!(endX < chartBounds.Left)) return;

                            // The box spans the full width, so the cases below draw only
                            // full-width horizontal edges at startY (bottom) and endY (top).
                            if (startX > chartBounds.Right)
                            {
                                if (startY > chartBounds.Top && endY < chartBounds.Bottom)
                                {
                                    if (isGlowing)
                                        graphics.FillRectangle(semiTransparentBrush, chartBounds.Left, endY + 1, Math.Abs(chartBounds.Left - chartBounds.Right), Math.Abs(endY - startY) - 1);

                                    graphics.DrawLine(transparentOutlinePen, chartBounds.Left, startY, chartBounds.Right, startY);
                                    graphics.DrawLine(transparentOutlinePen, chartBounds.Left, endY, chartBounds.Right, endY);
                                    return;
                                }

                                // The top is above the area and the bottom at startY is inside it.
                                // So only the bottom edge is drawn, with the fill from the top of
                                // the area down to startY.
                                if (endY < chartBounds.Top && startY > chartBounds.Top && startY < chartBounds.Bottom)
                                {
                                    if (isGlowing)
                                        graphics.FillRectangle(semiTransparentBrush, chartBounds.Left, chartBounds.Top, Math.Abs(chartBounds.Left - chartBounds.Right), Math.Abs(startY - chartBounds.Top));

                                    graphics.DrawLine(transparentOutlinePen, chartBounds.Left, startY, chartBounds.Right, startY);
                                    return;
                                }

                                // Execution continues only when endY is strictly inside vertically
                                // and startY is below Bottom. Then only the top edge at endY is
                                // drawn, with the fill down to the bottom of the area.
                                if (endY <= chartBounds.Top || endY >= chartBounds.Bottom || startY <= chartBounds.Bottom) return;

                                if (isGlowing)
                                    graphics.FillRectangle(semiTransparentBrush, chartBounds.Left, endY, Math.Abs(chartBounds.Left - chartBounds.Right), Math.Abs(endY - chartBounds.Bottom));

                                graphics.DrawLine(transparentOutlinePen, chartBounds.Left, endY, chartBounds.Right, endY);
                                return;
                            }

                            // The box starts left of the area. A right edge at startX not strictly
                            // left of Right returns without drawing.
                            if (!(startX < chartBounds.Right)) return;

                            // The box covers the full height, so only the right edge at startX is
                            // drawn. The fill runs from the left side of the area to startX.
                            if (endY < chartBounds.Top && startY > chartBounds.Bottom)
                            {
                                if (isGlowing)
                                    graphics.FillRectangle(semiTransparentBrush, chartBounds.Left, chartBounds.Top, Math.Abs(chartBounds.Left - startX), Math.Abs(chartBounds.Top - chartBounds.Bottom));

                                graphics.DrawLine(transparentOutlinePen, startX, chartBounds.Top, startX, chartBounds.Bottom);
                                return;
                            }

                            // Execution continues only when startY is below Bottom and endY lies
                            // strictly inside vertically. Then the right edge runs from endY down
                            // to the bottom of the area, and the top edge runs from the left side
                            // to startX.
                            if (startY <= chartBounds.Bottom || endY >= chartBounds.Bottom || endY <= chartBounds.Top) return;

                            if (isGlowing)
                                graphics.FillRectangle(semiTransparentBrush, chartBounds.Left, endY, Math.Abs(chartBounds.Left - startX), Math.Abs(endY - chartBounds.Bottom));

                            graphics.DrawLine(transparentOutlinePen, startX, endY, startX, chartBounds.Bottom);
                            graphics.DrawLine(transparentOutlinePen, chartBounds.Left, endY, startX, endY);
                        }
                        else if (!PointContainsInChart(chartBounds, endX, endY) && PointContainsInChart(chartBounds, startX, startY))
                        {
                            //draw filled rectangle without one line
                            if (endX < chartBounds.Left && endY < chartBounds.Top)
                            {
                                // Reached when the end corner, top-left, fails the test and the
                                // start passes. With the end beyond the left side and above the
                                // top, only the bottom edge from the left side to startX and the
                                // right edge from startY up to Top are drawn.
                                if (isGlowing)
                                    graphics.FillRectangle(semiTransparentBrush, chartBounds.Left, chartBounds.Top, Math.Abs(chartBounds.Left - startX) - 1, Math.Abs(chartBounds.Top - startY) - 1);

                                graphics.DrawLine(transparentOutlinePen, new Point(chartBounds.Left, startY), new Point((int)startX, startY));
                                graphics.DrawLine(transparentOutlinePen, new Point((int)startX, startY), new Point((int)startX, chartBounds.Top));
                                return;
                            }

                            if (endX < chartBounds.Left && endY > chartBounds.Top)
                            {
                                // With the end left of the area but not above it, both horizontal
                                // edges run from the left side to startX and the right edge joins
                                // them.
                                if (isGlowing)
                                    graphics.FillRectangle(semiTransparentBrush, chartBounds.Left, endY + 1, Math.Abs(chartBounds.Left - startX) - 1, Math.Abs(endY - startY) - 1);

                                graphics.DrawLine(transparentOutlinePen, new Point(chartBounds.Left, endY), new Point((int)startX, endY));
                                graphics.DrawLine(transparentOutlinePen, new Point(chartBounds.Left, startY), new Point((int)startX, startY));
                                graphics.DrawLine(transparentOutlinePen, new Point((int)startX, startY), new Point((int)startX, endY));
                                return;
                            }

                            // Otherwise the end is treated as above the top. Drawing needs startY
                            // strictly inside vertically; then both vertical edges rise to the top
                            // of the area and the bottom edge at startY joins them.
                            if (startY <= chartBounds.Top || startY >= chartBounds.Bottom) return;

                            if (isGlowing)
                                graphics.FillRectangle(semiTransparentBrush, endX + 1, chartBounds.Top, Math.Abs(endX - startX) - 1, Math.Abs(chartBounds.Top - startY) - 1);

                            graphics.DrawLine(transparentOutlinePen, new Point((int)startX, startY), new Point((int)startX, chartBounds.Top));
                            graphics.DrawLine(transparentOutlinePen, new Point((int)endX, startY), new Point((int)endX, chartBounds.Top));
                            graphics.DrawLine(transparentOutlinePen, new Point((int)startX, startY), new Point((int)endX, startY));
                        }
                        else if (!PointContainsInChart(chartBounds, startX, startY) && chartBounds.Contains((int)endX, endY))
                        {
                            //draw filled rectangle without one line
                            if (startX > chartBounds.Right && startY < chartBounds.Bottom && startY > chartBounds.Top)
                            {
                                // Reached when the start corner, bottom-right, fails the test and
                                // the end passes Contains. With the start past the right side and
                                // startY strictly inside vertically, both horizontal edges run
                                // from the right side to endX and the left edge joins them.
                                if (isGlowing)
                                    graphics.FillRectangle(semiTransparentBrush, endX + 1, endY + 1, Math.Abs(endX - chartBounds.Right) - 1, Math.Abs(endY - startY) - 1);

                                graphics.DrawLine(transparentOutlinePen, new Point(chartBounds.Right, endY), new Point((int)endX, endY));
                                graphics.DrawLine(transparentOutlinePen, new Point(chartBounds.Right, startY), new Point((int)endX, startY));
                                graphics.DrawLine(transparentOutlinePen, new Point((int)endX, startY), new Point((int)endX, endY));
                                return;
                            }

                            if (startX > chartBounds.Right && endY < chartBounds.Bottom && endY > chartBounds.Top)
                            {
                                // With the start past the right side and below the area, only the
                                // top edge from the right side to endX and the left edge from the
                                // bottom of the area up to endY are drawn.
                                if (isGlowing)
                                    graphics.FillRectangle(semiTransparentBrush, endX + 1, endY + 1, Math.Abs(endX - chartBounds.Right) - 1, Math.Abs(endY - chartBounds.Bottom) - 1);

                                graphics.DrawLine(transparentOutlinePen, new Point(chartBounds.Right, endY), new Point((int)endX, endY));
                                graphics.DrawLine(transparentOutlinePen, new Point((int)endX, chartBounds.Bottom), new Point((int)endX, endY));
                                return;
                            }

                            if (endY < chartBounds.Bottom && endY > chartBounds.Top)
                            {
                                // Otherwise the start is treated as below the bottom. Both
                                // vertical edges run from endY down to the bottom of the area, and
                                // the top edge joins them.
                                if (isGlowing)
                                    graphics.FillRectangle(semiTransparentBrush, endX + 1, endY + 1, Math.Abs(endX - startX) - 1, Math.Abs(endY - chartBounds.Bottom) - 1);

                                graphics.DrawLine(transparentOutlinePen, new Point((int)startX, endY), new Point((int)startX, chartBounds.Bottom));
                                graphics.DrawLine(transparentOutlinePen, new Point((int)endX, endY), new Point((int)endX, chartBounds.Bottom));
                                graphics.DrawLine(transparentOutlinePen, new Point((int)endX, endY), new Point((int)startX, endY));
                            }
                        }
                    }

                }
            }
            catch (Exception exception)
            {
                // The log message joins the file name, the full exception text, a resource string
                // and the exception message with no separators. Whatever was drawn before the
                // failure stays on graphics, and the exception does not reach the caller.
                GeneralException.RecordError(GeneralEvents.Reference, this, string.Concat("GraphContainer.cs", exception.ToString(), Global.Resource.GRAPH_SUMMARY_DRAW_BOX_OUTLINE, exception.Message));
            }
        }
        #endregion

    }
}
