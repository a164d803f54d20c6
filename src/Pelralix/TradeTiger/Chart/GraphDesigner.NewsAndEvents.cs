/*
 * Draws two kinds of chart panels: a list of news items for one instrument, and volume bars under
 * the price chart. PlotNewsAndEvents lays out one row per news item, starting from
 * graphIndicatorMinY and limited by the news header of one container entry, and stores each row's
 * rectangle on the item. It also stores the hit rectangles of its up and down arrows in fields.
 * DrawVolumeBars and RenderVolume share the same scaling: volume maps from
 * graphIndicatorMinY..graphIndicatorMaxY onto the client area, and one vertical line is drawn per
 * bar, with X advancing by BarWidth. ApplyMarkerPen picks a pen and brush for a bar index from a
 * candle-marker study's result series.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphDesigner : IDisposable
    {
        /// <summary>
        /// Each row shows an ID badge filled in the news object's back colour and, to its right, a
        /// text line built from the instrument name, date, title and link. Rows are 18 pixels
        /// apart. The first-row and last-row flags are recomputed on every call. Any exception is
        /// reported through GeneralEvents and ends the drawing, and the finally block disposes the
        /// GDI objects created here.
        /// </summary>
        public void PlotNewsAndEvents(Graphics dc)
        {
            // These start as null so the finally block can tell which objects were created before
            // an early return or an exception.
            SolidBrush sldBackBrushNews = null;
            SolidBrush sldBackBrushEvents = null;
            Pen pnBorder = null;
            try
            {
                // The events brush and border pen are created before any guard runs. Their colours
                // are overwritten for each item in the loop below.
                sldBackBrushEvents = new SolidBrush(GraphColors.STR_COLOR_CHART_EVENT);

                pnBorder = new Pen(GraphColors.STR_COLOR_CHART_EVENT);
                if (parent.SelectedPeriod != null)
                {
                    if (isVisible == true)
                    {
                        if (parent.SelectedPeriod.TotalBars > 0)
                        {
                            // Both graphIndicatorMaxY and graphIndicatorMinY must equal -9999 for
                            // this early return. If only one of them does, drawing continues. The
                            // finally block still disposes the brush and pen created above.
                            if (graphIndicatorMaxY == -9999)
                            {
                                if (graphIndicatorMinY == -9999)
                                {
                                    return;
                                }
                            }
                            // A negative minimum is clamped to zero. The field itself is changed,
                            // so later calls and the other draw methods in this class see the
                            // clamped value.
                            if (graphIndicatorMinY < 0)
                            {
                                graphIndicatorMinY = 0;
                            }
                            this.DrawBackground(dc);

                            // This black brush draws the status messages and the badge text. It is
                            // created after the guards, so its finally check can find it still
                            // null.
                            sldBackBrushNews = new SolidBrush(Color.Black);

                            // When there is no news object, only a status message is drawn, 18
                            // pixels below the label area, and the method returns.
                            if (newsObj == null)
                            {
                                dc.DrawString(SharedMethods.GetString(44876), fontLabel, sldBackBrushNews, 2, recClientAreaLabel.Y + 18);
                                return;
                            }
                            // The first row is placed 18 pixels below graphIndicatorMinY. For
                            // example, a minimum of 40 puts the first row at Y = 58 and the next
                            // at 76.
                            int currentY = (int)graphIndicatorMinY + 18;
                            int localCount = 0;
                            // totalNewsCount is compared with localCount to detect the last entry.
                            // localCount counts only entries that are drawn or skipped because
                            // they lie above the area.
                            int totalNewsCount = newsObj.LstNews.Count();

                            // An empty list draws a single status message at the first row
                            // position, and no arrows are drawn.
                            if (newsObj.LstNews.Count == 0)
                            {
                                dc.DrawString(SharedMethods.GetString(44915), fontLabel, sldBackBrushNews, 2, currentY);
                            }
                            else
                            {
                                foreach (ChartNewsAndEvents chartNewsAndEventslist in newsObj.LstNews)
                                {
                                    if (chartNewsAndEventslist != null)
                                    {
                                        // Y moves down by one row only after some entry has
                                        // already been counted. If the first entry does not fit
                                        // and leaves localCount at 0, the next entry reuses the
                                        // same Y and firstStrY.
                                        if (localCount > 0)
                                        {
                                            currentY += 18;
                                        }
                                        else
                                        {
                                            firstStrY = currentY;
                                        }

                                        if (localCount == 0)
                                        {
                                            // The first-row flag is set only when a full 18-pixel
                                            // row fits above the bottom of the news header of the
                                            // container entry found by this key, and the row also
                                            // starts more than 18 pixels below the client area's
                                            // top.
                                            if (parent.graphInstContainer[SharedMethods.GetString(44170)].recHeadToNewsHeader.Bottom > currentY + 18 && currentY > recClientArea.Y + 18)
                                            {
                                                this.isFirstRecordRangeForInstrument = true;
                                            }
                                            else
                                            {
                                                this.isFirstRecordRangeForInstrument = false;
                                            }
                                        }

                                        // The last-row flag uses the same fit test, but for the
                                        // entry whose localCount equals totalNewsCount - 1.
                                        if (localCount == totalNewsCount - 1)
                                        {
                                            if (parent.graphInstContainer[SharedMethods.GetString(44170)].recHeadToNewsHeader.Bottom > currentY + 18 && currentY > recClientArea.Y + 18)
                                            {
                                                this.isLastRecordRangeForInstrument = true;
                                            }
                                            else
                                            {
                                                this.isLastRecordRangeForInstrument = false;
                                            }
                                        }

                                        // Any entry before the last one clears the last-row flag.
                                        // A stale true from an earlier entry therefore does not
                                        // survive unless the final entry sets it again.
                                        if (localCount < totalNewsCount - 1)
                                        {
                                            if (this.isLastRecordRangeForInstrument == true)
                                            {
                                                this.isLastRecordRangeForInstrument = false;
                                            }
                                        }

                                        int nextX = 0;
                                        // Rows at or above recClientArea.Y + 18 are counted but
                                        // not drawn, so entries above the visible band still move
                                        // later rows down.
                                        if (currentY < recClientArea.Y + 18)
                                        {
                                            localCount++;
                                            continue;
                                        }
                                        // aay takes the chart background colour and draws both the
                                        // text lines and the arrow triangles. The badge fill takes
                                        // the news object's back colour.
                                        aay.Color = GraphColors.STR_COLOR_CHART_CHART_BACKGROUND;
                                        sldBackBrushEvents.Color = newsObj.BackColor;

                                        Font font = chartNewsAndEventslist.fontNewsAndEvnts;
                                        // The ID string is measured with the item's own font, so
                                        // badge width depends on the ID text. The text line then
                                        // starts right after the badge.
                                        SizeF sizeF = dc.MeasureString(chartNewsAndEventslist.STRID.ToString(), font);

                                        // The badge is drawn only if its measured height plus one
                                        // pixel ends above the header bottom. The border is drawn
                                        // in the fill colour, so it only enlarges the badge by a
                                        // pixel outline.
                                        if (parent.graphInstContainer[SharedMethods.GetString(44170)].recHeadToNewsHeader.Bottom > currentY + sizeF.Height + 1)
                                        {
                                            dc.FillRectangle(sldBackBrushEvents, new Rectangle(0, currentY, (int)sizeF.Width + 2, (int)(sizeF.Height + 1)));
                                            pnBorder.Color = sldBackBrushEvents.Color;
                                            dc.DrawRectangle(pnBorder, new Rectangle(0, currentY, (int)sizeF.Width + 2, (int)(sizeF.Height + 1)));
                                            dc.DrawString(chartNewsAndEventslist.STRID.ToString(), font, sldBackBrushNews, 2, currentY);

                                        }
                                        // nextX is the badge width plus 2, even when the badge was
                                        // not drawn. The text line and the stored rectangle start
                                        // there.
                                        nextX = (int)sizeF.Width + 2;
                                        // The text line joins the instrument name, the item's
                                        // date, its title and its link, placing the same separator
                                        // string before each part. The date is converted to text
                                        // and parsed back, so a value that does not parse throws.
                                        // The generic catch then reports it and drawing stops.
                                        string tooltipString = SharedMethods.GetString(1008) + newsObj.InstName + SharedMethods.GetString(1008) + Convert.ToDateTime(chartNewsAndEventslist.CNETIMEDATE.ToString()).ToString(SharedMethods.GetString(43548)) + SharedMethods.GetString(1008) + chartNewsAndEventslist.STRTITLE + SharedMethods.GetString(1008) + chartNewsAndEventslist.HREF;
                                        // Only rows that fit fully above the header bottom get a
                                        // NEWSRECT and their text drawn, and only they increment
                                        // localCount. The stored rectangle spans ActualWidth from
                                        // nextX. The drawn text is clipped to ActualWidth minus
                                        // nextX.
                                        if (parent.graphInstContainer[SharedMethods.GetString(44170)].recHeadToNewsHeader.Bottom > currentY + 18)
                                        {
                                            chartNewsAndEventslist.NEWSRECT = new Rectangle(nextX, currentY, (int)this.ActualWidth, 18);
                                            dc.DrawString(tooltipString, font, aay, new Rectangle(chartNewsAndEventslist.NEWSRECT.X, chartNewsAndEventslist.NEWSRECT.Y, chartNewsAndEventslist.NEWSRECT.Width - nextX, chartNewsAndEventslist.NEWSRECT.Height));
                                            localCount++;
                                        }
                                    }
                                    else
                                    {
                                        // A null entry draws a status message at the current Y. It
                                        // does not change Y or localCount, so the next real entry
                                        // can draw over it.
                                        dc.DrawString(SharedMethods.GetString(44915), fontLabel, sldBackBrushNews, 2, currentY);
                                    }
                                }
                                // The up arrow is a triangle measured from recClientArea.Width
                                // rather than Right. For a width of 100 and Y of 20, the tip is at
                                // (93, 25) and the base runs from (90, 32) to (97, 32).
                                Point[] points = new Point[]
                                {
                                    new Point((recClientArea.Width-3+recClientArea.Width-10)/2,recClientArea.Y+5),
                                    new Point(recClientArea.Width-10,recClientArea.Y+12),
                                    new Point(recClientArea.Width-3,recClientArea.Y+12),
                                };
                                dc.FillPolygon(aay, points);
                                // A 10-by-10 rectangle around the up arrow is stored in a field,
                                // so other code can test clicks against the drawn arrow.
                                this.recNewsNextImgControl = new Rectangle((recClientArea.Width - 12), recClientArea.Y+4, 10, 10);

                                //down
                                Point[] pointsDown = new Point[]
                                {
                                    new Point((recClientArea.Width-3+recClientArea.Width-10)/2,recClientArea.Y+recClientArea.Height-5),
                                    new Point(recClientArea.Width-10,recClientArea.Y+recClientArea.Height-12),
                                    new Point(recClientArea.Width-3,recClientArea.Y+recClientArea.Height-12)
                                };
                                // The down arrow mirrors the up arrow against the bottom of the
                                // client area: its tip is 5 pixels above the bottom and its base
                                // 12 pixels above it.
                                dc.FillPolygon(aay, pointsDown);
                                // The down arrow's 10-by-10 hit rectangle starts 13 pixels above
                                // the area's bottom.
                                this.recNewsDwnImgControl = new Rectangle((recClientArea.Width - 12), recClientArea.Y+recClientArea.Height-13, 10, 10);


                            }
                        }
                    }
                }
            }
            catch (InvalidCastException dbEx)
            {
                // All three handlers report the same way: a prefix string, the message, a
                // separator and the stack trace. Nothing is rethrown, so a failed paint leaves
                // whatever was drawn so far.
                GeneralEvents.GeneralActionEvent(GeneralEvents.Reference, this, SharedMethods.GetString(44942) + dbEx.Message + SharedMethods.GetString(1008) + dbEx.StackTrace);
            }
            catch (System.ArgumentOutOfRangeException rEx)
            {
                GeneralEvents.GeneralActionEvent(GeneralEvents.Reference, this, SharedMethods.GetString(44942) + rEx.Message + SharedMethods.GetString(1008) + rEx.StackTrace);
            }
            catch (Exception eeGe)
            {
                GeneralEvents.GeneralActionEvent(GeneralEvents.Reference, this, SharedMethods.GetString(44942) + eeGe.Message + SharedMethods.GetString(1008) + eeGe.StackTrace);
            }
            finally
            {
                // Each object is disposed only if it was created. An early return or exception
                // before its creation leaves it null.
                if (sldBackBrushNews != null)
                {
                    sldBackBrushNews.Dispose();
                }
                if (sldBackBrushEvents != null)
                {
                    sldBackBrushEvents.Dispose();
                }
                if (pnBorder != null)
                {
                    pnBorder.Dispose();
                }
            }
        }

        /// <summary>
        /// Draws one vertical line per visible bar, all in VolumePen, from the area's bottom up to
        /// the scaled volume. The loop runs over graphData.First..Last while holding a lock on
        /// graphData. Indices outside 0..TotalBars-1 are passed over without moving X.
        /// </summary>
        void DrawVolumeBars(Graphics dc)
        {
            try
            {
                if (parent.SelectedPeriod != null)
                {
                    if (isVisible == true)
                    {
                        if (parent.SelectedPeriod.TotalBars > 0)
                        {
                            if (graphIndicatorMaxY == -9999)
                            {
                                if (graphIndicatorMinY == -9999)
                                {
                                    return;
                                }
                            }
                            if (graphIndicatorMinY < 0)
                            {
                                graphIndicatorMinY = 0;
                            }
                            // The bar spacing comes from the parent chart, so volume lines line up
                            // with the price bars drawn at the same widths.
                            float barWidth = parent.BarWidth;
                            float xPos = 0;
                            float yPos = 0;
                            float yValue = 0;
                            // draw is pixels per unit of volume. For example, an area height of
                            // 200 with a label height of 20, a maximum of 90 and a minimum of 0
                            // gives 180 / 90 = 2.
                            float draw = ((recClientArea.Height - recClientAreaLabel.Height) / (graphIndicatorMaxY - graphIndicatorMinY));
                            Pen pnColor = this.VolumePen;
                            this.DrawBackground(dc);
                            // The scale is drawn only when this graph has its own panel. It takes
                            // the current max and min converted to single precision.
                            if (isSelfGraph)
                            {
                                this.DrawScale(dc, false, false, Convert.ToSingle(graphIndicatorMaxY.ToString()), Convert.ToSingle(graphIndicatorMinY.ToString()));
                            }
                            // Holding the lock on graphData keeps First and Last fixed for the
                            // whole loop, as long as writers lock the same object.
                            lock (graphData)
                            {
                                // X starts half a bar to the right of DataPoint.X, so each line is
                                // centred in its slot. For DataPoint.X = 10 and a bar width of 8,
                                // lines fall at 14, 22, 30, and so on.
                                xPos += DataPoint.X + (barWidth - barWidth / 2);

                                for (int indicatorIndex = graphData.First; indicatorIndex <= graphData.Last; indicatorIndex++)
                                {
                                    // Negative indices, and indices at or past TotalBars, do not
                                    // move X. The first drawn bar therefore always sits at the
                                    // starting position.
                                    if (indicatorIndex >= 0)
                                    {
                                        if (parent.SelectedPeriod.TotalBars > indicatorIndex)
                                        {
                                            yValue = parent.SelectedPeriod.Volume[indicatorIndex];
                                            // A zero volume draws nothing but still uses up a
                                            // slot, so later bars stay under their price bars.
                                            if (yValue == 0)
                                            {
                                                xPos += barWidth;
                                                continue;
                                            }
                                            // Y is measured down from the bottom. With bottom 300,
                                            // minimum 0 and draw 2, a volume of 45 gives 300 - 90
                                            // = 210. A volume equal to the minimum stays on the
                                            // bottom edge.
                                            yPos = recClientArea.Y + recClientArea.Height - (((yValue - graphIndicatorMinY) == 0) ? 0 : ((yValue - graphIndicatorMinY) * draw));
                                            // Clamping keeps lines inside the area. A volume above
                                            // the maximum is drawn to the top edge, and one below
                                            // the minimum is drawn to the bottom.
                                            if (yPos > recClientArea.Bottom)
                                            {
                                                yPos = recClientArea.Bottom;
                                            }
                                            if (yPos < recClientArea.Top)
                                            {
                                                yPos = recClientArea.Top;
                                            }
                                            // The second test is true whenever the area has a
                                            // nonzero height. In practice, this test skips a line
                                            // only when the area has zero height.
                                            if ((recClientArea.Y + recClientArea.Height != yPos) || (recClientArea.Y + recClientArea.Height != recClientArea.Top))
                                            {
                                                // Bars whose X reaches the area's right edge are not
                                                // drawn, but X keeps advancing for the rest of the
                                                // loop.
                                                if (xPos < recClientArea.Right)
                                                {
                                                    dc.DrawLine(pnColor, xPos, (recClientArea.Y + recClientArea.Height), xPos, yPos);
                                                }
                                            }
                                            xPos += barWidth;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (InvalidCastException ice)
            {
                // The same prefix string is used for every exception type, so these three handlers
                // produce identical reports.
                GeneralEvents.GeneralActionEvent(GeneralEvents.Reference, this, SharedMethods.GetString(44942) + ice.Message + SharedMethods.GetString(1008) + ice.StackTrace);
            }
            catch (System.ArgumentOutOfRangeException ae)
            {
                GeneralEvents.GeneralActionEvent(GeneralEvents.Reference, this, SharedMethods.GetString(44942) + ae.Message + SharedMethods.GetString(1008) + ae.StackTrace);
            }
            catch (Exception eGe)
            {
                GeneralEvents.GeneralActionEvent(GeneralEvents.Reference, this, SharedMethods.GetString(44942) + eGe.Message + SharedMethods.GetString(1008) + eGe.StackTrace);
            }
        }

        /// <summary>
        /// Draws volume coloured by direction. Candle charts compare a bar's own open and close;
        /// other chart types compare each close with the previous close, and use GetBarDirection on
        /// ties and for the first bar. Unlike DrawVolumeBars, this method does not lock graphData.
        /// It draws only when the graph is visible and there are bars.
        /// </summary>
        void RenderVolume(Graphics dc)
        {
            try
            {
                if (parent.SelectedPeriod != null)
                {
                    if (isVisible == true && (parent.SelectedPeriod.TotalBars > 0))
                    {
                        if (graphIndicatorMaxY == -9999)
                        {
                            if (graphIndicatorMinY == -9999)
                            {
                                return;
                            }
                        }
                        if (graphIndicatorMinY < 0)
                        {
                            graphIndicatorMinY = 0;
                        }
                        float barWidth = parent.BarWidth;
                        float xPos = 0;
                        float yPos = 0;
                        float yValue = 0;
                        // fUF receives the direction from GetBarDirection. True selects penUp and
                        // false selects penDown.
                        bool fUF = true;
                        float draw = ((recClientArea.Height - recClientAreaLabel.Height) / (graphIndicatorMaxY - graphIndicatorMinY));
                        float prYValue = 0;
                        float crYValue = 0;

                        // penUp is the starting colour. In the candle branch, a first bar whose
                        // close equals its open keeps it.
                        Pen tmpPen = penUp;
                        this.DrawBackground(dc);
                        if (isSelfGraph)
                        {
                            this.DrawScale(dc, false, false, Convert.ToSingle(graphIndicatorMaxY.ToString()), Convert.ToSingle(graphIndicatorMinY.ToString()));
                        }
                        // In the candle branch, a bar whose close equals its open keeps the pen of
                        // the previous drawn bar, because neither comparison changes tmpPen.
                        if (parent.ChartType == WinFormChartConstant.ChartType.Candle)
                        {
                            xPos += DataPoint.X + (barWidth - barWidth / 2);
                            for (int indicatorIndex = graphData.First; indicatorIndex <= graphData.Last; indicatorIndex++)
                            {
                                if (indicatorIndex >= 0 && indicatorIndex < parent.SelectedPeriod.TotalBars)
                                {
                                    if (parent.SelectedPeriod.Close[indicatorIndex] < parent.SelectedPeriod.Open[indicatorIndex])
                                    {
                                        tmpPen = penDown;
                                    }
                                    else if (parent.SelectedPeriod.Close[indicatorIndex] > parent.SelectedPeriod.Open[indicatorIndex])
                                    {
                                        tmpPen = penUp;
                                    }
                                    yValue = parent.SelectedPeriod.Volume[indicatorIndex];
                                    if (yValue == 0)
                                    {
                                        xPos += barWidth;
                                        continue;
                                    }
                                    yPos = recClientArea.Y + recClientArea.Height - (((yValue - graphIndicatorMinY) == 0) ? 0 : ((yValue - graphIndicatorMinY) * draw));
                                    if (yPos > recClientArea.Bottom)
                                    {
                                        yPos = recClientArea.Bottom;
                                    }
                                    if (yPos < recClientArea.Top)
                                    {
                                        yPos = recClientArea.Top;
                                    }
                                    if ((recClientArea.Y + recClientArea.Height != yPos) || (recClientArea.Y + recClientArea.Height != recClientArea.Top))
                                    {
                                        if (xPos < recClientArea.Right)
                                        {
                                            dc.DrawLine(tmpPen, xPos, (recClientArea.Y + recClientArea.Height), xPos, yPos);
                                        }
                                    }
                                    xPos += barWidth;
                                }
                            }
                        }
                        else
                        {
                            // The first visible bar has no previous close to compare with, so its
                            // colour comes from GetBarDirection instead. A negative first
                            // index starts from bar 0.
                            int cStart = Math.Max(0, graphData.First);
                            // GetBarDirection sets fUF by reference for the starting bar. This
                            // sets the first bar's colour before any close comparison is possible.
                            this.GetBarDirection(cStart, ref fUF);
                            if (fUF)
                            {
                                tmpPen = penUp;
                            }
                            else
                            {
                                tmpPen = penDown;
                            }

                            xPos += DataPoint.X + (barWidth - barWidth / 2);

                            // If the first index is at or past TotalBars, yValue stays 0 and a
                            // zero-height bar is still counted and moves X.
                            if (parent.SelectedPeriod.TotalBars > cStart)
                            {
                                yValue = parent.SelectedPeriod.Volume[cStart];
                            }
                            // The first bar is drawn even when its volume is zero, unlike later
                            // bars. A zero volume with a minimum of 0 gives a zero-length line at
                            // the bottom, and X still advances. A negative volume skips drawing
                            // and does not move X.
                            if (yValue >= 0)
                            {
                                yPos = recClientArea.Y + recClientArea.Height - (((yValue - graphIndicatorMinY) == 0) ? 0 : ((yValue - graphIndicatorMinY) * draw));
                                if (yPos > recClientArea.Bottom)
                                {
                                    yPos = recClientArea.Bottom;
                                }
                                if (yPos < recClientArea.Top)
                                {
                                    yPos = recClientArea.Top;
                                }
                                if ((recClientArea.Y + recClientArea.Height != yPos) || (recClientArea.Y + recClientArea.Height != recClientArea.Top))
                                {
                                    if (xPos < recClientArea.Right)
                                    {
                                        dc.DrawLine(tmpPen, xPos, (recClientArea.Y + recClientArea.Height), xPos, yPos);
                                    }
                                }
                                xPos += barWidth;
                            }
                            // Starting the loop one past cStart, which is at least 0, keeps
                            // indicatorIndex - 1 at 0 or above, so the previous close is always a
                            // valid index.
                            cStart++;

                            for (int indicatorIndex = cStart; indicatorIndex <= graphData.Last; indicatorIndex++)
                            {
                                if (indicatorIndex < parent.SelectedPeriod.TotalBars)
                                {
                                    crYValue = parent.SelectedPeriod.Close[indicatorIndex];
                                    // Each bar's colour comes from comparing its close with the
                                    // close just before it. For example, 10.0 then 10.5 gives
                                    // penUp, and 10.5 then 10.2 gives penDown.
                                    prYValue = parent.SelectedPeriod.Close[indicatorIndex - 1];
                                    if (prYValue < crYValue)
                                    {
                                        tmpPen = penUp;
                                    }
                                    else if (prYValue > crYValue)
                                    {
                                        tmpPen = penDown;
                                    }
                                    else
                                    {
                                        // When two closes are equal, GetBarDirection decides the
                                        // colour for that index instead of the previous bar's pen.
                                        this.GetBarDirection(indicatorIndex, ref fUF);
                                        if (fUF)
                                        {
                                            tmpPen = penUp;
                                        }
                                        else
                                        {
                                            tmpPen = penDown;
                                        }
                                    }

                                    yValue = parent.SelectedPeriod.Volume[indicatorIndex];
                                    if (yValue == 0)
                                    {
                                        xPos += barWidth;
                                        continue;
                                    }
                                    yPos = recClientArea.Y + recClientArea.Height - (((yValue - graphIndicatorMinY) == 0) ? 0 : ((yValue - graphIndicatorMinY) * draw));
                                    if (yPos > recClientArea.Bottom)
                                    {
                                        yPos = recClientArea.Bottom;
                                    }
                                    if (yPos < recClientArea.Top)
                                    {
                                        yPos = recClientArea.Top;
                                    }
                                    if ((recClientArea.Y + recClientArea.Height != yPos) || (recClientArea.Y + recClientArea.Height != recClientArea.Top))
                                    {
                                        if (xPos < recClientArea.Right)
                                        {
                                            dc.DrawLine(tmpPen, xPos, (recClientArea.Y + recClientArea.Height), xPos, yPos);
                                        }
                                    }
                                    xPos += barWidth;
                                }
                            }
                        }
                    }
                }
            }

            catch (InvalidCastException ice)
            {
                // Unlike the other two draw methods, this one has no separate handler for
                // ArgumentOutOfRangeException. Every exception type is reported here with a
                // different prefix string.
                GeneralEvents.GeneralActionEvent(GeneralEvents.Reference, this, SharedMethods.GetString(44955) + ice.Message + SharedMethods.GetString(1008) + ice.StackTrace);
            }
            catch (Exception eGe)
            {
                GeneralEvents.GeneralActionEvent(GeneralEvents.Reference, this, SharedMethods.GetString(44955) + eGe.Message + SharedMethods.GetString(1008) + eGe.StackTrace);
            }
        }

        /// <summary>
        /// Passes every argument straight to ApplyMarkerPen, including both ref parameters, so the
        /// caller receives whatever pen and brush it assigns.
        /// </summary>
        private void SetMarkerPen(Single YPos, float preValue, SolidBrush sldBackBrushLegStrong, SolidBrush sldBackBrushPeak, ref SolidBrush current, ref Pen currentPen, int index, Graphics dc)
        {
            this.ApplyMarkerPen(YPos, preValue, sldBackBrushLegStrong, sldBackBrushPeak, ref current, ref currentPen, index, dc);
        }

        /// <summary>
        /// The pen is chosen by priority: strong rally, then sluggish rally, then base, each only
        /// when its input flag is on and its series holds 1 at index. Otherwise the pen follows
        /// YPos against preValue. The pens used are first copied from another container entry into
        /// this instance's fields. The result series are read from a copy taken under the study's
        /// lock. Any exception inside the try is reported and leaves current and currentPen as set
        /// so far.
        /// </summary>
        private void ApplyMarkerPen(Single YPos, float preValue, SolidBrush sldBackBrushLegStrong, SolidBrush sldBackBrushPeak, ref SolidBrush current, ref Pen currentPen, int index, Graphics dc)
        {
            // These lookups run before the try block, so any exception from them reaches the
            // caller rather than the handlers below. The instrument key is matched to
            // DataPoint.Instrument ignoring case.
            IEnumerable<string> instruments =
                parent.graphInstContainer.Keys.AsEnumerable<string>();
            string instrument = instruments.FirstOrDefault((c) => c.Equals(DataPoint.Instrument, StringComparison.OrdinalIgnoreCase) == true);
            IStudy study = (IStudy)parent.graphInstContainer[instrument].Param;
            TZICandleMarkerPlus IndiPoolObj = null;
            try
            {
                // For one symbol name, the method returns before touching either ref parameter.
                if (parent.Symbol.Name == SharedMethods.GetString(5219))
                {
                    return;
                }
                if (study != null)
                {
                    IndiPoolObj = study as TZICandleMarkerPlus;
                    if (IndiPoolObj != null)
                    {
                        Dictionary<string, List<ResultData>> resultTable;
                        // The three input flags are unboxed directly as bool. A missing or
                        // differently typed input throws, and the generic handler below reports
                        // it.
                        bool bLegRallyStrong = (bool)IndiPoolObj.Inputs[SharedMethods.GetString(4698)];
                        bool bLegRallySluggish = (bool)IndiPoolObj.Inputs[SharedMethods.GetString(4820)];
                        bool bBase = (bool)IndiPoolObj.Inputs[SharedMethods.GetString(4938)];

                        // The pens come from the container entry whose key matches this string
                        // ignoring case. They are copied into this instance's fields on every
                        // call, before any result is checked.
                        string newcoli = parent.graphInstContainer.Keys.AsEnumerable<string>().FirstOrDefault((c) => c.Equals(SharedMethods.GetString(44964), StringComparison.OrdinalIgnoreCase) == true);
                        this.legRallyStrongPen = parent.graphInstContainer[newcoli].legRallyStrongPen;
                        this.pnPriceTag = parent.graphInstContainer[newcoli].pnPriceTag;
                        this.legRallySluggishPen = parent.graphInstContainer[newcoli].legRallySluggishPen;
                        this.legDropSluggishPen = parent.graphInstContainer[newcoli].legDropSluggishPen;
                        this.basePen = parent.graphInstContainer[newcoli].basePen;

                        // The dictionary is copied while the study's lock is held, so later reads
                        // see a fixed set of series. The lists inside are shared, not copied.
                        lock (IndiPoolObj.indierVariables)
                        {
                            resultTable = new Dictionary<string, List<ResultData>>(IndiPoolObj.indierVariables);
                        }
                        lock (resultTable)
                        {
                            // Any of the five series being null, or the first series being too
                            // short for index or holding null there, returns with both ref
                            // parameters unchanged. A key absent from the dictionary throws
                            // instead, and the generic handler reports it.
                            if ((resultTable == null)
                                || resultTable[SharedMethods.GetString(45169)] == null
                                || resultTable[SharedMethods.GetString(45214)] == null
                                || resultTable[SharedMethods.GetString(45257)] == null
                                || resultTable[SharedMethods.GetString(45306)] == null
                                || resultTable[SharedMethods.GetString(45353)] == null
                                || resultTable[SharedMethods.GetString(45169)].Count <= index
                                || resultTable[SharedMethods.GetString(45169)][index] == null)
                            {
                                return;
                            }
                            // penFound stops lower-priority series from replacing a pen already
                            // chosen. If the strong series holds 1 at index, the sluggish and base
                            // series are not checked.
                            bool penFound = false;
                            if (bLegRallyStrong == true)
                            {
                                if (resultTable[SharedMethods.GetString(45169)].Count > 0)
                                {
                                    if (resultTable[SharedMethods.GetString(45169)].Count > index)
                                    {
                                        if (resultTable[SharedMethods.GetString(45169)][index].DValue == 1)
                                        {
                                            currentPen = legRallyStrongPen;
                                            penFound = true;
                                        }
                                    }
                                }
                            }
                            if (!penFound && bLegRallySluggish == true)
                            {
                                if (resultTable[SharedMethods.GetString(45214)].Count > 0)
                                {
                                    if (resultTable[SharedMethods.GetString(45214)].Count > index)
                                    {
                                        if (resultTable[SharedMethods.GetString(45214)][index].DValue == 1)
                                        {
                                            currentPen = this.LegRallySluggishPen;
                                            penFound = true;
                                        }
                                    }
                                }
                            }
                            if (!penFound && bBase == true)
                            {
                                if (resultTable[SharedMethods.GetString(45353)].Count > 0)
                                {
                                    if (resultTable[SharedMethods.GetString(45353)].Count > index)
                                    {
                                        if (resultTable[SharedMethods.GetString(45353)][index].DValue == 1)
                                        {
                                            currentPen = basePen;
                                            penFound = true;
                                        }
                                    }
                                }
                            }
                            // With no series match, a YPos greater than preValue picks greenPen
                            // and a smaller one picks redPen. When they are equal, currentPen
                            // keeps whatever value the caller passed in.
                            if (!penFound)
                            {
                                if (YPos > preValue)
                                {
                                    currentPen = greenPen;
                                    current = sldBackBrushLegStrong;
                                }
                                else if (YPos < preValue)
                                {
                                    currentPen = redPen;
                                    current = sldBackBrushPeak;
                                }
                            }
                            // Whichever brush was assigned above, current ends as a new brush in
                            // currentPen's colour, and the caller receives it through the ref
                            // parameter.
                            current = new SolidBrush(currentPen.Color);
                        }
                    }
                }
            }
            catch (System.ArgumentOutOfRangeException ae)
            {
                // ArgumentOutOfRangeException and all other exceptions are reported with the same
                // prefix string and are not rethrown.
                GeneralEvents.GeneralActionEvent(GeneralEvents.Reference, this, SharedMethods.GetString(45378) + ae.Message + SharedMethods.GetString(1008) + ae.StackTrace);
            }
            catch (Exception eGe)
            {
                GeneralEvents.GeneralActionEvent(GeneralEvents.Reference, this, SharedMethods.GetString(45378) + eGe.Message + SharedMethods.GetString(1008) + eGe.StackTrace);
            }
        }
    }


}
