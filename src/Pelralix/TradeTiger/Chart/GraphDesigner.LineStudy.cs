/*
 * Draws the line and bar charts of a study in its chart pane. Both methods copy the study's named
 * result series, return early unless one of the first three series covers the whole visible index
 * range, and map values to pixels with a scale fitted between YMin and MaxValue. DrawLineStudy
 * joins each series' points through DrawLinePoint, DrawLogLinePoint or DrawVolumeBar. It uses a
 * log scale when individual log scaling applies to the "SubChartLine" key. DrawBarStudy draws a
 * dashed zero line and passes every visible point to DrawBar. Errors are logged, not thrown, and
 * the brushes and fonts these methods create are disposed in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;


namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphDesigner : IDisposable
    {
        private void DrawLineStudy(Graphics graphics, string source)
        {
            SolidBrush signalBrush = null;
            try
            {
                InitializeDrawing(graphics);
                // The parent's Count serves as the horizontal pixel width of one bar slot; a
                // negative value stops drawing further down.
                float barSpacing = this.parent.Count;
                IStudy study = (IStudy)this.DataContext;
                // The draw works on its own copy of the key-to-series dictionary, so adding or
                // removing keys in study.Cache during the loops cannot break the enumeration. The
                // lists themselves are the same objects the study holds.
                var cache = new Dictionary<string, List<ResultData>>(study.Cache);

                var lastX = 0f;
                var lastY = 0f;
                signalBrush = new SolidBrush(Article.Color);
                // The first key's series is checked first. The second and third are tried only
                // when the earlier one does not span the visible range. The chosen series is only
                // used to decide whether drawing goes ahead.
                var global = cache[cache.Keys.First()];
                if (global.Count == 0)
                {
                    return;
                }
                bool individualScaling = IndividualScaling;
                // A series passes when its first TagIndex is at most XAxis and its last TagIndex
                // is at least GraphWidth. When only one series exists and it fails, drawing still
                // continues.
                if ((global.FirstOrDefault().TagIndex > this.graphData.XAxis) || (global.Last().TagIndex < this.graphData.GraphWidth))
                {
                    if (cache.Count > 1)
                    {
                        global = cache[cache.Keys.ToList().Skip(1).First()];
                        if (global.Count == 0)
                        {
                            return;
                        }
                        if ((global.First().TagIndex > this.graphData.XAxis) || (global.Last().TagIndex < this.graphData.GraphWidth))
                        {
                            if (cache.Count <= 2)
                            {
                                return;
                            }
                            global = cache[cache.Keys.ToList().Skip(2).First()];
                            if (!(global.Count > 0 && (global.First().TagIndex <= this.graphData.XAxis && global.Last().TagIndex >= this.graphData.GraphWidth)))
                            {
                                return;
                            }
                        }
                    }
                }
                // A negative slot width would place points right to left, so nothing is drawn.
                if (barSpacing < 0f)
                    return;
                if (isSelfGraph)
                    this.DrawCrossLineText1(graphics, false, false, Convert.ToSingle(MaxValue.ToString()), Convert.ToSingle(YMin.ToString()));
                // There are three pens, one for each line. lineCount stops at 2, so the first
                // series uses greenPen, the second redPen, and the third and any later series
                // share adxPen.
                var pens = new List<Pen>();
                pens.Add(greenPen);
                pens.Add(redPen);
                pens.Add(adxPen);
                int lineCount = 0;
                float minLog = 0f;
                float maxLog = 0f;
                // These logs are replaced before use in the log branch, and the linear loop below
                // does not read them.
                minLog = Convert.ToSingle(Math.Log10(Math.Abs(YMin)).ToString());
                maxLog = Convert.ToSingle(Math.Log10(Math.Abs(MaxValue)).ToString());
                // Pixels per value unit over the pane height minus the label strip. Example:
                // PaneHeight 220, label height 20, MaxValue 110, YMin 10 give 200 / 100 = 2, so a
                // value of 60 sits 100 pixels above PlotTop + PlotOffset. If MaxValue equals YMin
                // the division yields infinity.
                float scale = (PaneHeight - recClientAreaLabel.Height) / float.Parse((MaxValue - YMin).ToString());
                // The log path is taken only when all three conditions hold. It handles every
                // series itself and returns, so the linear loop below is skipped.
                if (individualScaling && IsLogScaling && Keyname == "SubChartLine")
                {
                    float minValue = YMin;
                    // Log10 of zero is negative infinity, so a minimum of zero or below is raised
                    // to 0.01 before its log is taken.
                    if (minValue <= 0f)
                        minValue = 0.01f;
                    minLog = Convert.ToSingle(Math.Log10(Math.Abs(minValue)).ToString());
                    maxLog = Convert.ToSingle(Math.Log10(Math.Abs(MaxValue)).ToString());
                    // Pixels per decade. Example: YMin 1 and MaxValue 1000 give logs 0 and 3, so a
                    // 200-pixel area gets about 66.7 pixels per power of ten.
                    scale = (PaneHeight - recClientAreaLabel.Height) / float.Parse((maxLog - minLog).ToString());

                    foreach (var validKeys in cache.Keys)
                    {
                        // This filter is strict on both ends, so points with TagIndex equal to
                        // GraphWidth or XAxis are left out. The linear loop includes them.
                        var klines = cache[validKeys].ToList().Where(p => p.TagIndex < this.graphData.XAxis && p.TagIndex > this.graphData.GraphWidth).ToList();
                        if (validKeys == @"VolumeLine")
                        {
                            // The volume series is drawn only when the study's ShowZeroVolOnGraph
                            // parameter is true. Otherwise it is skipped and does not advance
                            // lineCount.
                            if ((bool)StudyHelper.DeterminePropertyValue(study.Parameter, "ShowZeroVolOnGraph"))
                            {
                                if (klines.Count() > 0)
                                {
                                    this.DottedPen.Color = Article.Color;
                                    this.DottedPen.DashStyle = DashStyle.Dash;
                                    this.DottedPen.DashPattern = new float[]
                                    {
                                        3f,
                                        3f
                                    };
                                    var zeroLine = 0f;
                                    // When the value range crosses zero, the dashed line and its
                                    // label are drawn at zero. When all values are positive, the
                                    // baseline is YMin's position at PlotTop + PlotOffset. When
                                    // MaxValue is zero or below, the baseline is MaxValue's
                                    // position, and no line is drawn in either of those two cases.
                                    if (MaxValue > 0f && YMin < 0f)
                                    {
                                        zeroLine = PlotTop + PlotOffset - (0f - YMin) * scale;
                                        graphics.DrawLine(DottedPen, 0f, zeroLine, recClientArea.Right, zeroLine);
                                        graphics.DrawString(Common.GetResourceString("ShareTiger.Chart.Zero_Line"), Graphfont, signalBrush, 0f, zeroLine - 2f);
                                    }
                                    else if (MaxValue > 0f)
                                        zeroLine = PlotTop + PlotOffset - (YMin - YMin) * scale;
                                    else
                                        zeroLine = PlotTop + PlotOffset - (MaxValue - YMin) * scale;

                                    var firstValue = 0f;
                                    firstValue = klines.First().Value;
                                    // When the first value equals YMin the offset is forced to 0,
                                    // which avoids 0 times an infinite scale producing NaN.
                                    lastY = PlotTop + PlotOffset - (firstValue - YMin == 0f ? 0f : (firstValue - YMin) * scale);
                                    // If every earlier value equals the first visible one, the
                                    // walk below ends without a break and rising stays true.
                                    bool rising = true;
                                    // The starting direction of the volume bars is found by
                                    // walking back from the first visible bar until a value differs
                                    // from the first one. A lower earlier value means rising.
                                    // Without earlier data, the sign of the first value decides.
                                    var series = cache[validKeys];
                                    if (series.First().TagIndex < klines.First().TagIndex)
                                    {
                                        // The search starts just before the first visible point's
                                        // position in the full series. If that TagIndex were not
                                        // found, FindIndex's -1 would make the start -2 and the
                                        // loop would not run.
                                        int index = series.FindIndex(p => p.TagIndex == klines.First().TagIndex) - 1;
                                        while (index >= 0)
                                        {
                                            // The full series is indexed here by list position.
                                            // Any exception it raises is logged by the handlers
                                            // below.
                                            float value = series[index].Value;
                                            if (value == firstValue)
                                            {
                                                index--;
                                            }
                                            else
                                            {
                                                rising = value < firstValue;
                                                break;
                                            }
                                        }
                                    }
                                    else if (klines.First().Value >= 0f)
                                        rising = true;
                                    else
                                        rising = false;

                                    // The TagIndex becomes a slot number counted from GraphWidth.
                                    // Example: GraphWidth 100 and TagIndex 103 give slot 3. A
                                    // TagIndex at or below GraphWidth gives slot 0.
                                    int barIndex = klines[0].TagIndex;
                                    if (this.graphData.GraphWidth == 0)
                                    {
                                        barIndex = klines[0].TagIndex;
                                    }
                                    else if (this.graphData.GraphWidth < barIndex)
                                    {
                                        barIndex -= this.graphData.GraphWidth;
                                    }
                                    else
                                    {
                                        barIndex = 0;
                                    }
                                    // The four running values are passed by reference, so whatever
                                    // one DrawVolumeBar call leaves in them is what the next call
                                    // starts from.
                                    klines.ToList().ForEach(p => DrawVolumeBar(graphics, p, pens, zeroLine, scale, barSpacing, ref firstValue, ref rising, ref barIndex, ref lastY));
                                }
                            }
                        }
                        else
                        {
                            if (klines.Count() > 0)
                            {
                                int pointIndex = klines[0].TagIndex;
                                if (this.graphData.GraphWidth == 0)
                                {
                                    pointIndex = klines[0].TagIndex;
                                }
                                else if (this.graphData.GraphWidth < pointIndex)
                                {
                                    pointIndex -= this.graphData.GraphWidth;
                                }
                                else
                                {
                                    pointIndex = 0;
                                }
                                // A first value of zero gives a log of negative infinity and so an
                                // infinite lastY, which the check below treats as a series that
                                // cannot be drawn.
                                float firstLog = Convert.ToSingle(Math.Log10(Math.Abs(klines.First().Value)).ToString());
                                // Heights are measured from the log of the minimum, so a point on
                                // the minimum lies on PlotTop + PlotOffset and each decade above
                                // it rises by scale pixels.
                                lastY = PlotTop + PlotOffset - (firstLog - float.Parse(minLog.ToString()) != 0f ? (firstLog - float.Parse(minLog.ToString())) * scale : 0f);
                                // A series whose start cannot be placed is skipped, but it still
                                // uses up a pen. The next series is therefore coloured as if this
                                // one had been drawn.
                                if (float.IsInfinity(lastY))
                                {
                                    if (lineCount < 2)
                                    {
                                        lineCount++;
                                    }
                                    continue;
                                }
                                // The point sits in the middle of its slot. Example: StartX 0,
                                // spacing 8 and slot 3 give 24 - 4 = 20.
                                lastX = StartX + pointIndex * barSpacing - barSpacing / 2f;
                                pointIndex++;
                                // The first point only sets the start, so the later points are
                                // each joined to the one before. pointIndex, lastX and lastY are
                                // passed by reference and carry the position from one call to the
                                // next.
                                klines.Skip(1).ToList().ForEach(p => DrawLogLinePoint(graphics, p, pens[lineCount], minLog, scale, barSpacing, ref pointIndex, ref lastX, ref lastY));
                            }
                            // The pen advances even when a series has no visible points, so each
                            // key keeps its colour by its order in the cache.
                            if (lineCount < 2)
                            {
                                lineCount++;
                            }
                        }
                    }
                    // Ends the log path so the series are not drawn a second time on the linear
                    // scale.
                    return;
                }

                foreach (var validKeys in cache.Keys)
                {
                    // The bounds are inclusive here, unlike the filter in the log path and in
                    // DrawBarStudy.
                    var klines = cache[validKeys].ToList().Where(p => p.TagIndex <= this.graphData.XAxis && p.TagIndex >= this.graphData.GraphWidth).ToList();
                    if (klines.Count() > 0)
                    {
                        int pointIndex = klines[0].TagIndex;
                        if (this.graphData.GraphWidth == 0)
                        {
                            pointIndex = klines[0].TagIndex;
                        }
                        else if (this.graphData.GraphWidth < pointIndex)
                        {
                            pointIndex -= this.graphData.GraphWidth;
                        }
                        else
                        {
                            pointIndex = 0;
                        }
                        float firstValue = klines.First().Value;
                        // If the scale is infinite because MaxValue equals YMin, a first value on
                        // YMin still gets a finite lastY of PlotTop + PlotOffset. Any other first
                        // value then gives infinity and the series is skipped.
                        lastY = PlotTop + PlotOffset - (firstValue - float.Parse(YMin.ToString()) != 0f ? (klines.First().Value - float.Parse(YMin.ToString())) * scale : 0f);
                        if (float.IsInfinity(lastY))
                        {
                            if (lineCount < 2)
                            {
                                lineCount++;
                            }
                            continue;
                        }
                        lastX = StartX + pointIndex * barSpacing - barSpacing / 2f;
                        pointIndex++;
                        klines.Skip(1).ToList().ForEach(p => DrawLinePoint(graphics, p, validKeys, pens[lineCount], scale, barSpacing, ref pointIndex, ref lastX, ref lastY));
                    }
                    if (lineCount < 2)
                    {
                        lineCount++;
                    }
                }
            }
            catch (ArgumentOutOfRangeException ex) { Logger.Logger.Log(GeneralEvents.Reference, this, ex.Message + "GraphDesigner.Draw: " + source + ex.StackTrace); }
            catch (ArgumentException ex) { Logger.Logger.Log(GeneralEvents.Reference, this, ex.Message + "GraphDesigner.Draw: " + source + ex.StackTrace); }
            catch (InvalidOperationException ex) { Logger.Logger.Log(GeneralEvents.Reference, this, ex.Message + "GraphDesigner.Draw: " + source + ex.StackTrace); }
            catch (Exception ex) { Logger.Logger.Log(GeneralEvents.Reference, this, ex.Message + "GraphDesigner.Draw: " + source + ex.StackTrace); }
            finally
            {
                // The brush is created inside the try, so it is disposed here on every path,
                // including the early returns and logged exceptions.
                if (signalBrush != null) signalBrush.Dispose();
            }
        }

        /// <summary>
        /// Draws the zero line on the pane.
        /// </summary>
        /// <param name="graphics">Drawing surface.</param>
        private void DrawBarStudy(Graphics graphics)
        {

            // Draws the zero or baseline position and then each visible point of every series as a
            // bar through DrawBar, on a linear scale only.
            SolidBrush signalBrush = null;
            Font labelFont = null;
            try
            {
                float barSpacing = parent.Count;
                InitializeDrawing(graphics);
                // When both YMin and MaxValue hold -9999 nothing is drawn. This check runs before
                // the cache is read.
                if (YMin == -9999f && MaxValue == -9999f) return;

                IStudy study = (IStudy)DataContext;
                Dictionary<string, List<ResultData>> cache;
                // The dictionary is copied while holding a lock on study.Cache, so the copy cannot
                // catch it partway through a change made by other code that takes the same lock.
                lock (study.Cache)
                {
                    cache = new Dictionary<string, List<ResultData>>(study.Cache);
                }
                float firstValue = 0f;
                // The zero line label uses the font described by Article. The font is created here
                // and disposed in the finally block.
                labelFont = new Font(Article.FontName, Article.FontSize, Article.GetFontStyle());
                signalBrush = new SolidBrush(Article.Color);
                var global = cache[cache.Keys.First()];

                if (global.Count == 0)
                {
                    return;
                }
                // Uses the same coverage test as DrawLineStudy. Here the second and third series
                // are not checked for being empty, so an empty list would throw in First() and the
                // error would be logged.
                if ((global.First().TagIndex > graphData.XAxis) || (global.Last().TagIndex < graphData.GraphWidth))
                {
                    if (cache.Count > 1)
                    {
                        global = cache[cache.Keys.ToList().Skip(1).First()];
                        if ((global.First().TagIndex > graphData.XAxis) || (global.Last().TagIndex < graphData.GraphWidth))
                        {
                            if (cache.Count <= 2)
                            {
                                return;
                            }
                            global = cache[cache.Keys.ToList().Skip(2).First()];
                            if (!(global.First().TagIndex <= graphData.XAxis && global.Last().TagIndex >= graphData.GraphWidth))
                            {
                                return;
                            }
                        }
                    }
                }
                if (isSelfGraph)
                    this.DrawCrossLineText1(graphics, false, false, Convert.ToSingle(MaxValue.ToString()), Convert.ToSingle(YMin.ToString()));
                // Uses the same linear pixels-per-unit scale as the line study. For example, a
                // 200-pixel area over a range of 100 gives 2 pixels per unit.
                float scale = (PaneHeight - recClientAreaLabel.Height) / float.Parse((MaxValue - YMin).ToString());

                this.DottedPen.Color = Article.Color;
                this.DottedPen.DashStyle = DashStyle.Dash;
                this.DottedPen.DashPattern = new float[]
            {
                3f,
                3f
            };

                float zeroLine = 0f;
                // Same three baseline cases as the volume series. The dashed line and label appear
                // only when the range crosses zero.
                if (MaxValue > 0f && YMin < 0f)
                {
                    zeroLine = PlotTop + PlotOffset - (0f - YMin) * scale;
                    graphics.DrawLine(DottedPen, 0f, zeroLine, recClientArea.Right, zeroLine);
                    graphics.DrawString(Common.GetResourceString("ShareTiger.Chart.Zero_Line"), labelFont, signalBrush, 0f, zeroLine - 2f);
                }
                else if (MaxValue > 0f)
                    zeroLine = PlotTop + PlotOffset - (YMin - YMin) * scale;
                else
                    zeroLine = PlotTop + PlotOffset - (MaxValue - YMin) * scale;



                foreach (var validKeys in cache.Keys)
                {
                    // Strict bounds, so points exactly at GraphWidth or XAxis get no bar.
                    var klines = cache[validKeys].ToList().Where(p => p.TagIndex < graphData.XAxis && p.TagIndex > graphData.GraphWidth).ToList();

                    if (klines.Count() > 0)
                    {
                        firstValue = klines.First().Value;
                        int barIndex = klines[0].TagIndex;
                        if (graphData.GraphWidth == 0)
                        {
                            barIndex = klines[0].TagIndex;
                        }
                        else if (graphData.GraphWidth < barIndex)
                        {
                            barIndex -= graphData.GraphWidth;
                        }
                        else
                        {
                            barIndex = 0;
                        }
                        // Every bar of a series gets that series' first visible value together
                        // with the shared zero line and scale. barIndex is passed by reference so
                        // each DrawBar call can move it on for the next bar.
                        klines.ToList().ForEach(p => DrawBar(graphics, p, zeroLine, firstValue, scale, barSpacing, ref barIndex));
                    }
                }
            }
            catch (ArgumentOutOfRangeException ex) { Logger.Logger.Log(GeneralEvents.Reference, this, ex.Message + "GraphDesigner.Draw: " + ex.StackTrace); }
            catch (Exception ex) { Logger.Logger.Log(GeneralEvents.Reference, this, ex.Message + "GraphDesigner.Draw: " + ex.StackTrace); }
            finally
            {
                // Both objects may still be null if an exception or early return came before they
                // were created, so each is checked first.
                if (labelFont != null) labelFont.Dispose();
                if (signalBrush != null) signalBrush.Dispose();
            }
        }
    }
}
