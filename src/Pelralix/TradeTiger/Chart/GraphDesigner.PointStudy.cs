/*
 * Draws a study's output series as small square dots on a chart pane, coloring each dot by whether
 * its value is at or below the close of the matching price bar. DrawPointStudy reads every series
 * from the study's Output.Results and checks up to three of them against the visible record window
 * before drawing. It then maps each value to a pixel column from its position after the window
 * start, and to a pixel row on either a linear or a natural-log value scale. Pixel geometry, the
 * visible range and price data come from shared members of GraphDesigner and its parent chart.
 * Errors are written to the general error log instead of being rethrown.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using Pelralix.TradeTiger.Global; 
using Pelralix.TradeTiger.Indicators;
using System.Linq;

namespace Pelralix.TradeTiger.Chart  
{
    public partial class GraphDesigner : IDisposable
    {
        /// <summary>
        /// Paints the pane background, then every series in the study output; studyKey is used only
        /// to tag error log entries.
        /// </summary>
        private void DrawPointStudy(Graphics graphics, string studyKey)
        {
            // Exceptions that escape the drawing are logged by the catches at the end of the
            // method, and the pane keeps whatever was already painted, at least the background.
            try
            {
                DrawBackground(graphics);
                float barWidth = parent.BarWidth;
                // Dot size is a fifth of the bar width with a floor of 2 pixels: a 20 px bar gives
                // 4, and a 6 px bar gives 1.2, which is raised to 2.
                float dotSize = barWidth / 5;
                if (dotSize < 2)
                {
                    dotSize = 2;
                }
                // One list of results per output key; every key is drawn below, in dictionary
                // enumeration order.
                Dictionary<string, List<ResultData>> al = ((IStudy)this.Param).Output.Results;
                float _oldX = 0;
                float _oldY = 0;
                // Keys.First() throws when the study produced no outputs at all, and that
                // exception lands in the general Exception catch.
                List<ResultData> reslist1 = al[al.Keys.First()];
                // An empty first series ends the whole draw, even if other keys hold data.
                if (reslist1.Count == 0)
                {
                    return;
                }
                bool isLogScale = this.IsLogScale;
                // A series is out of view when its first Index is after EndRecord or its last
                // Index is before StartRecord. When the first series is out of view and more keys
                // exist, the second and then the third are checked, and drawing stops once the
                // last of those checked is also out of view.
                if (reslist1.FirstOrDefault().Index > graphData.EndRecord || reslist1.Last().Index < graphData.StartRecord)
                {
                    if (al.Count > 1)
                    {
                        reslist1 = al[al.Keys.ToList().Skip(1).First()];
                        if (reslist1.First().Index > graphData.EndRecord || reslist1.Last().Index < graphData.StartRecord)
                        {
                            if (al.Count > 2)
                            {
                                reslist1 = al[al.Keys.ToList().Skip(2).First()];
                                if (reslist1.First().Index > graphData.EndRecord || reslist1.Last().Index < graphData.StartRecord)
                                    return;
                            }
                            else return;
                        }
                    }
                }
                // When the bar width is negative nothing past the background is drawn; a width of
                // zero still draws, stacking every dot at GraphLeft.
                if (barWidth < 0)
                {
                    return;
                }
                // Only a pane that owns its own axis draws the price scale, using the same YMax
                // and YMin that drive the point mapping below.
                if (this.isSelfGraph)
                {
                    DrawPriceAxis(graphics, false, false, float.Parse(this.YMax.ToString()), float.Parse(this.YMin.ToString()));
                }
                // Index 0 is the pen for values at or below the bar close and index 1 for values
                // above it; the drawing branches below use this list rather than the fields
                // directly.
                List<Pen> pens = new List<Pen>();
                pens.Add(this.greenPen);
                pens.Add(this.redPen);
                pens.Add(this.whitePen);

                float logMin = 0;
                float logMax = 0;
                // Linear scale in pixels per value unit, over the graph height less the label
                // strip. Example: a 200 px usable height with YMin 10 and YMax 20 gives 20 px per
                // unit. When YMax equals YMin the float division gives infinity or NaN rather than
                // throwing.
                float yScale = (this.GraphHeight - recClientAreaLabel.Height) / Convert.ToSingle((this.YMax - this.YMin).ToString());
                // The log branch draws through a ForEach delegate with no per-point catch, so one
                // failing point aborts all remaining points and series.
                if (isLogScale)
                {
                    float yMin = this.YMin;
                    // The log of zero or a negative number is undefined, so the floor is raised to
                    // 0.01 before the natural log is taken.
                    if (yMin <= 0)
                        yMin = 0.01f;
                    logMin = float.Parse(Math.Log(Convert.ToDouble(yMin)).ToString());
                    logMax = float.Parse(Math.Log(Convert.ToDouble(this.YMax)).ToString());
                    // Pixels per unit of natural log. Example: YMin 1 and YMax e squared give
                    // logMin 0 and logMax 2, so a 200 px usable height yields 100 px per log unit,
                    // and a value of e plots 100 px above the plot bottom.
                    yScale = (this.GraphHeight - recClientAreaLabel.Height) / Convert.ToSingle((logMax - logMin).ToString());
                    foreach (string parameters in al.Keys)
                    {
                        List<ResultData> results = al[parameters].ToList();

                        // Keeps only points with a positive Index, a positive value, and neither
                        // the empty nor the hidden flag; Index > 0 keeps Index - 1 valid for
                        // ChartBaseData, and Result > 0 keeps the log defined.
                        results = results.Where((r) => r.Index > 0 && !r.IsEmpty && !r.IsHidden && r.Result > 0).ToList();

                        if (results.Count() > 0)
                        {
                            // Starting column relative to the visible window. With StartRecord 100
                            // and a first Index of 130 the column is 30; with StartRecord 0 it is
                            // the Index itself; when the series starts at or before StartRecord it
                            // is 0.
                            int index = results.First().Index;
                            if (graphData.StartRecord == 0)
                            {
                                index = results.First().Index;
                            }
                            else if (graphData.StartRecord < index)
                            {
                                index -= graphData.StartRecord;
                            }
                            else
                            {
                                index = 0;
                            }

                            // The row of the first point only seeds _oldY. The zero test puts a
                            // value lying exactly on the floor at the plot bottom even when yScale
                            // is infinite, where 0 times infinity would give NaN.
                            float firstDiff = float.Parse(Math.Log(Convert.ToDouble(Convert.ToSingle(results.First().Result))).ToString()) - Convert.ToSingle(logMin.ToString());
                            _oldY = this.ClientAreaTop + this.PlotHeight - (firstDiff != 0 ? firstDiff * yScale : 0);
                            // A NaN seed row skips this series entirely.
                            if (float.IsNaN(_oldY))
                                continue;
                            // Example: GraphLeft 50, column 30 and a 10 px bar give 50 + 300 - 5 =
                            // 345.
                            _oldX = this.GraphLeft + index * barWidth - barWidth / 2;

                            results.ToList().ForEach(delegate(ResultData point)
                            {
                                // Each point's row uses the same log mapping as the seed row.
                                float logDiff = float.Parse(Math.Log(Convert.ToDouble(Convert.ToSingle(point.Result))).ToString()) - Convert.ToSingle(logMin.ToString());
                                float _newY = this.ClientAreaTop + this.PlotHeight - (logDiff != 0 ? logDiff * yScale : 0);
                                if (!double.IsNaN(_newY))
                                {
                                    // Points past the end of the loaded price bars are skipped
                                    // without advancing the column, because ChartBaseData[Index -
                                    // 1] would be out of range.
                                    if (parent.ChartBaseData.Count < point.Index)
                                        return;
                                    // The column comes from the running counter, not from
                                    // point.Index, so each kept point takes the next column.
                                    float _newX = this.GraphLeft + index * barWidth - barWidth / 2;
                                    // With no vertical offset every dot is drawn. Otherwise a dot
                                    // is drawn only when its row lies strictly between the caption
                                    // bottom and the client-area bottom and its column is left of
                                    // the plot's right edge.
                                    if (parent.VerticalOffset == 0)
                                    {
                                        // Index is at least 1 here and ChartBaseData is read at
                                        // Index - 1. A value at or below that bar's close uses
                                        // pens[0], and a value above it uses pens[1].
                                        if (point.Result <= parent.ChartBaseData[point.Index - 1].Close)
                                        {
                                            // Each dot is an outline square of dotSize centred on
                                            // the point plus a 2 px inner square, so at the 2 px
                                            // minimum the same square is drawn twice.
                                            graphics.DrawRectangle(pens[0], _newX - dotSize / 2, _newY - dotSize / 2, dotSize, dotSize);
                                            graphics.DrawRectangle(pens[0], _newX - 1, _newY - 1, 2, 2);
                                        }
                                        else
                                        {
                                            graphics.DrawRectangle(pens[1], _newX - dotSize / 2, _newY - dotSize / 2, dotSize, dotSize);
                                            graphics.DrawRectangle(pens[1], _newX - 1, _newY - 1, 2, 2);
                                        }
                                    }
                                    else if (_newY > recCaptionCross.Bottom)
                                    {
                                        if (_newY < recClientArea.Bottom)
                                        {
                                            // The previous row only selects which branch runs;
                                            // every in-band branch draws the dot in the same way.
                                            if (_oldY > recCaptionCross.Bottom && _oldY < recClientArea.Bottom)
                                            {
                                                if (_newX < this.PlotArea.Right)
                                                {
                                                    if (point.Result <= parent.ChartBaseData[point.Index - 1].Close)
                                                    {
                                                        graphics.DrawRectangle(pens[0], _newX - dotSize / 2, _newY - dotSize / 2, dotSize, dotSize);
                                                        graphics.DrawRectangle(pens[0], _newX - 1, _newY - 1, 2, 2);
                                                    }
                                                    else
                                                    {
                                                        graphics.DrawRectangle(pens[1], _newX - dotSize / 2, _newY - dotSize / 2, dotSize, dotSize);
                                                        graphics.DrawRectangle(pens[1], _newX - 1, _newY - 1, 2, 2);
                                                    }
                                                }
                                            }
                                            else if (_oldY < recCaptionCross.Bottom)
                                            {
                                                // A previous row above the band is clamped to the
                                                // caption bottom before the dot is drawn, then
                                                // replaced by the new row just after.
                                                _oldY = recCaptionCross.Bottom;
                                                if (_newX < this.PlotArea.Right)
                                                {
                                                    if (point.Result <= parent.ChartBaseData[point.Index - 1].Close)
                                                    {
                                                        graphics.DrawRectangle(pens[0], _newX - dotSize / 2, _newY - dotSize / 2, dotSize, dotSize);
                                                        graphics.DrawRectangle(pens[0], _newX - 1, _newY - 1, 2, 2);
                                                    }
                                                    else
                                                    {
                                                        graphics.DrawRectangle(pens[1], _newX - dotSize / 2, _newY - dotSize / 2, dotSize, dotSize);
                                                        graphics.DrawRectangle(pens[1], _newX - 1, _newY - 1, 2, 2);
                                                    }
                                                }
                                            }
                                            else if (_oldY > recClientArea.Bottom)
                                            {
                                                // A previous row below the band is clamped to the
                                                // client-area bottom in the same way.
                                                _oldY = recClientArea.Bottom;
                                                if (_newX < this.PlotArea.Right)
                                                {
                                                    if (point.Result <= parent.ChartBaseData[point.Index - 1].Close)
                                                    {
                                                        graphics.DrawRectangle(pens[0], _newX - dotSize / 2, _newY - dotSize / 2, dotSize, dotSize);
                                                        graphics.DrawRectangle(pens[0], _newX - 1, _newY - 1, 2, 2);
                                                    }
                                                    else
                                                    {
                                                        graphics.DrawRectangle(pens[1], _newX - dotSize / 2, _newY - dotSize / 2, dotSize, dotSize);
                                                        graphics.DrawRectangle(pens[1], _newX - 1, _newY - 1, 2, 2);
                                                    }
                                                }
                                            }

                                            // The previous position tracks the last point that
                                            // fell inside the band, and it changes only when a
                                            // vertical offset is set.
                                            _oldX = _newX;
                                            _oldY = _newY;
                                        }
                                    }
                                }
                                // The column advances after every point that reached this far,
                                // including points with a NaN row or points outside the band.
                                index++;
                            });
                        }
                    }
                }
                else
                {

                    // Linear branch: same filtering and column logic as the log branch, but each
                    // point has its own try, so a failure is logged and the loop moves on to the
                    // next point.
                    foreach (string parameters in al.Keys)
                    {
                        List<ResultData> results = al[parameters].ToList();

                        // The Result > 0 filter applies here as well, so zero or negative values
                        // are not drawn on a linear scale either.
                        results = results.Where((r) => r.Index > 0 && !r.IsEmpty && !r.IsHidden && r.Result > 0).ToList();

                        if (results.Count() > 0)
                        {
                            int index = results.First().Index;
                            if (graphData.StartRecord == 0)
                            {
                                index = results.First().Index;
                            }
                            else if (graphData.StartRecord < index)
                            {
                                index -= graphData.StartRecord;
                            }
                            else
                            {
                                index = 0;
                            }


                            // Seed row from the distance above YMin. With 20 px per unit and YMin
                            // 10, a first value of 15 sits 100 px above the plot bottom.
                            float firstDiff = Convert.ToSingle(results.First().Result) - Convert.ToSingle(this.YMin.ToString());
                            _oldY = this.ClientAreaTop + this.PlotHeight - (firstDiff != 0 ? firstDiff * yScale : 0);
                            if (float.IsNaN(_oldY))
                                continue;
                            _oldX = this.GraphLeft + index * barWidth - barWidth / 2;


                            foreach (ResultData c in results)
                            {
                                try
                                {
                                    float _newX;
                                    float _newY;
                                    // Each point's row uses the same linear mapping as the seed
                                    // row.
                                    float diff = Convert.ToSingle(c.Result) - Convert.ToSingle(this.YMin.ToString());
                                    _newY = this.ClientAreaTop + this.PlotHeight - (diff != 0 ? diff * yScale : 0);
                                    if (!double.IsNaN(_newY))
                                    {
                                        // continue skips index++, so bars beyond the loaded data
                                        // do not take up a column.
                                        if (parent.ChartBaseData.Count < c.Index)
                                            continue;
                                        _newX = this.GraphLeft + index * barWidth - barWidth / 2;
                                        if (parent.VerticalOffset == 0)
                                        {
                                            if (c.Result <= parent.ChartBaseData[c.Index - 1].Close)
                                            {
                                                graphics.DrawRectangle(pens[0], _newX - dotSize / 2, _newY - dotSize / 2, dotSize, dotSize);
                                                graphics.DrawRectangle(pens[0], _newX - 1, _newY - 1, 2, 2);
                                            }
                                            else
                                            {
                                                graphics.DrawRectangle(pens[1], _newX - dotSize / 2, _newY - dotSize / 2, dotSize, dotSize);
                                                graphics.DrawRectangle(pens[1], _newX - 1, _newY - 1, 2, 2);
                                            }
                                        }
                                        else if (_newY > recCaptionCross.Bottom)
                                        {
                                            if (_newY < recClientArea.Bottom)
                                            {
                                                if (_oldY > recCaptionCross.Bottom && _oldY < recClientArea.Bottom)
                                                {
                                                    if (_newX < this.PlotArea.Right)
                                                    {
                                                        if (c.Result <= parent.ChartBaseData[c.Index - 1].Close)
                                                        {
                                                            graphics.DrawRectangle(pens[0], _newX - dotSize / 2, _newY - dotSize / 2, dotSize, dotSize);
                                                            graphics.DrawRectangle(pens[0], _newX - 1, _newY - 1, 2, 2);
                                                        }
                                                        else
                                                        {
                                                            graphics.DrawRectangle(pens[1], _newX - dotSize / 2, _newY - dotSize / 2, dotSize, dotSize);
                                                            graphics.DrawRectangle(pens[1], _newX - 1, _newY - 1, 2, 2);
                                                        }
                                                    }
                                                }
                                                else if (_oldY < recCaptionCross.Bottom)
                                                {
                                                    _oldY = recCaptionCross.Bottom;
                                                    if (_newX < this.PlotArea.Right)
                                                    {
                                                        if (c.Result <= parent.ChartBaseData[c.Index - 1].Close)
                                                        {
                                                            graphics.DrawRectangle(pens[0], _newX - dotSize / 2, _newY - dotSize / 2, dotSize, dotSize);
                                                            graphics.DrawRectangle(pens[0], _newX - 1, _newY - 1, 2, 2);
                                                        }
                                                        else
                                                        {
                                                            graphics.DrawRectangle(pens[1], _newX - dotSize / 2, _newY - dotSize / 2, dotSize, dotSize);
                                                            graphics.DrawRectangle(pens[1], _newX - 1, _newY - 1, 2, 2);
                                                        }
                                                    }
                                                }
                                                else if (_oldY > recClientArea.Bottom)
                                                {
                                                    _oldY = recClientArea.Bottom;
                                                    if (_newX < this.PlotArea.Right)
                                                    {
                                                        if (c.Result <= parent.ChartBaseData[c.Index - 1].Close)
                                                        {
                                                            graphics.DrawRectangle(pens[0], _newX - dotSize / 2, _newY - dotSize / 2, dotSize, dotSize);
                                                            graphics.DrawRectangle(pens[0], _newX - 1, _newY - 1, 2, 2);
                                                        }
                                                        else
                                                        {
                                                            graphics.DrawRectangle(pens[1], _newX - dotSize / 2, _newY - dotSize / 2, dotSize, dotSize);
                                                            graphics.DrawRectangle(pens[1], _newX - 1, _newY - 1, 2, 2);
                                                        }
                                                    }
                                                }
                                                _oldX = _newX;
                                                _oldY = _newY;
                                            }
                                        }
                                    }
                                    // Reached only when no exception occurred, so a failed point
                                    // does not advance the column.
                                    index++;
                                }
                                catch (OverflowException ovFlow)
                                {
                                    // An OverflowException is logged with the study key and stack
                                    // trace, and drawing continues with the next point.
                                    GeneralEvents.Reference.WriteErrorLog(this, ovFlow.Message + ", " + studyKey + ovFlow.StackTrace);
                                }
                                catch (Exception ex)
                                {
                                    // Any other per-point failure is also logged, and the loop
                                    // continues.
                                    GeneralEvents.Reference.WriteErrorLog(this, ex.Message + ", " + studyKey + ex.StackTrace);
                                }
                            }
                        }
                    }
                }
            }
            catch (ArgumentOutOfRangeException argumentOutOfRangeException)
            {
                // These catches log and swallow failures from the whole method, such as an
                // out-of-range index in the log branch, so the caller never sees them.
                GeneralEvents.Reference.WriteErrorLog(this, argumentOutOfRangeException.Message + ", " + studyKey + argumentOutOfRangeException.StackTrace);
            }
            catch (ArgumentException argumentException)
            {
                GeneralEvents.Reference.WriteErrorLog(this, argumentException.Message + ", " + studyKey + argumentException.StackTrace);
            }
            catch (Exception ex)
            {
                // Everything else ends up here, including the exception from an empty output
                // dictionary.
                GeneralEvents.Reference.WriteErrorLog(this, ex.Message + ", " + studyKey + ex.StackTrace);
            }
        }
    }
}
