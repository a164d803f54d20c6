/*
 * Renders one study panel of a chart: the border, each result series as a polyline on a linear or
 * log scale, horizontal lines with price labels at open interest support/resistance levels, and
 * the text labels for those levels. DrawGraph is the entry point. When the graph is an OI
 * support/resistance study, it first rebuilds dictOISRStudyKeys, which groups labels by price
 * level. DrawOIValues reads that map at the end of DrawGraph, so it must run after the map is
 * built. DrawLegendTrendingTotalOI can stop the whole paint early for a trending OI study on a
 * Renko chart. Failures are not thrown: they are reported through GeneralEvents with the caller's
 * location string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.DataModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphDesigner : IDisposable
    {
        /// <summary>
        /// Draws the study lines of this graph together with the open interest levels and labels.
        /// </summary>
        /// <param name="drawingContext">Graphics to draw on</param>
        /// <param name="location">Name of the caller, used when reporting errors</param>
        private void DrawGraph(System.Drawing.Graphics drawingContext, string location)
        {
            // Any exception below is caught and reported rather than thrown, so a failing paint
            // leaves the panel partly drawn.
            try
            {
                // The symbol becomes a literal prefix in the custom format string used for level
                // labels, e.g. 1234.5 with "₹0.00" gives "₹1234.50"; currency charts use "$"
                // instead.
                string currSymbol = @"₹";

                if (parent.iscurrency)
                {
                    currSymbol = @"$";
                }

                // The border is drawn before any of the early returns, so even an empty panel
                // keeps its frame.
                DrawChartBorder(drawingContext);

                if (graphType == WinFormChartConstant.GraphType.OISupportResistance)
                {
                    var oi = param as OISupportResistance;
                    if (oi == null || oi.DictResults == null)
                    {
                        return;
                    }

                    // The map is rebuilt on every paint. Each key is a price level, taken as the
                    // Value of the first entry of a result list, and its list holds the labels to
                    // draw side by side at that level.
                    dictOISRStudyKeys = new Dictionary<float, List<OISRStudyKey>>();

                    foreach (var kvp in oi.DictResults)
                    {
                        // Empty result lists are skipped because First() below would throw on
                        // them.
                        if (kvp.Value.Count != 0)
                        {
                            string price = ""; // it will get used for "price" column of OI label popup
                            // The text returned through price is stored in the label entry
                            // together with the study key and pen.
                            var pen = GetPenForOISupportResistance(kvp.Key, oi, out price);

                            if (dictOISRStudyKeys != null)
                            {
                                if (dictOISRStudyKeys.Count > 0)
                                {
                                    // If another key already resolved to the same price level, the
                                    // label is appended to that level's list, because a second Add
                                    // with the same key would throw. For example, two keys both at
                                    // 18000 give one entry whose list holds two labels.
                                    if (dictOISRStudyKeys.ContainsKey(kvp.Value.First().Value))
                                    {
                                        // ToList copies the stored list; the copy with the new
                                        // label then replaces it under the same key.
                                        var preStudyKeyOISRValues = dictOISRStudyKeys[kvp.Value.FirstOrDefault().Value].ToList();
                                        var objCustom = new OISRStudyKey(kvp.Key, pen, true, price);

                                        preStudyKeyOISRValues.Add(objCustom);
                                        dictOISRStudyKeys[kvp.Value.First().Value] = preStudyKeyOISRValues;
                                        // continue skips the Add below, which is only for the
                                        // first label at a level.
                                        continue;
                                    }
                                }
                            }

                            dictOISRStudyKeys.Add(kvp.Value.First().Value, new List<OISRStudyKey>() { new OISRStudyKey(kvp.Key, pen, true, price) });
                        }
                    }
                }

                // A false return (trending OI on a Renko chart) ends the paint here, so
                // DrawOIValues is skipped as well.
                if (!DrawLegendTrendingTotalOI(drawingContext))
                {
                    return;
                }

                float barWidth = parent.CandleWidth;
                bool isFirstPoint = true;

                IStudy parentStudy = ParentDueToDesign as IStudy;
                var resultCollection = parentStudy.ResultCollection;
                Dictionary<string, List<ResultData>> results;

                // The dictionary is copied under a lock on the shared collection so that the loops
                // below iterate a fixed set of keys. The copy still holds the same list objects.
                lock (resultCollection)
                {
                    results = new Dictionary<string, List<ResultData>>(parentStudy.ResultCollection);
                }

                float prevX = 0f;
                float prevY = 0f;

                // With no series there is nothing to plot, and the return also skips the level
                // labels.
                if (results == null || results.Count == 0)
                {
                    return;
                }

                bool isLogScale = IsLogScale;

                // A self graph always draws its scale with the log flag false. Other panels draw a
                // scale only when they use a log scale. Both pass MaxValue and YMin converted
                // through strings.
                if (isSelfGraph)
                {
                    DrawScale(drawingContext, false, false, float.Parse(MaxValue.ToString()), float.Parse(YMin.ToString()));
                }
                else if (isLogScale)
                {
                    DrawScale(drawingContext, false, isLogScale, float.Parse(MaxValue.ToString()), float.Parse(YMin.ToString()));
                }

                // A negative candle width leaves no room to place points.
                if (barWidth < 0f)
                {
                    return;
                }

                // These default pens go to the point drawers. For trending OI they are replaced
                // per series.
                var pens = new List<Pen>();
                pens.Add(greenPen);
                pens.Add(redPen);
                pens.Add(new Pen(ZColorManager.DefaultLineColor));

                // CheckStartPoint gets isFirstPoint by ref and may change it based on the graph's
                // start bar.
                CheckStartPoint(graphData.GraphStartPoint, ref isFirstPoint);

                float minValue = 0f;
                float maxValue = 0f;
                float labelY = 0f;
                // The scale is pixels per value unit across the drawable height. For example,
                // RectHeight 300, label height 20, MaxValue 120 and YMin 100 give 280 / 20 = 14 px
                // per unit.
                float yScale = (RectHeight - recClientAreaLabel.Height) / Convert.ToSingle((MaxValue - YMin).ToString());

                if (isLogScale)
                {
                    // Log10 is undefined at zero or below, so the lower bound is clamped to 0.01,
                    // whose log is -2. With MaxValue 1000 the range is -2 to 3, so 280 px / 5 = 56
                    // px per decade.
                    float lowest = YMin;
                    if (lowest <= 0f)
                    {
                        lowest = 0.01f;
                    }

                    minValue = float.Parse(Math.Log10(Convert.ToDouble(lowest)).ToString());
                    maxValue = float.Parse(Math.Log10(Convert.ToDouble(MaxValue)).ToString());
                    yScale = (RectHeight - recClientAreaLabel.Height) / Convert.ToSingle((maxValue - minValue).ToString());

                    foreach (string key in results.Keys)
                    {
                        // Only results that IsPlottable accepts are drawn as the polyline; the
                        // level line below still uses the last raw result.
                        var visibleResults = results[key].ToList().Where(res => IsPlottable(res)).ToList();

                        if (graphType == WinFormChartConstant.GraphType.OISupportResistance)
                        {
                            var oi = param as OISupportResistance;
                            if (oi == null || results == null || results[key].Count <= 0)
                            {
                                continue;
                            }

                            var lastResult = results[key].Last();
                            string chartType = WinFormChartConstant.ChartType.PriceOnly.ToString();

                            // The chart type name is matched to the parent chart so that
                            // GetLayerLine maps the price with that chart's own vertical scale.
                            if (parent.ChartType() == WinFormChartConstant.ChartType.RenkoChart)
                            {
                                chartType = WinFormChartConstant.ChartType.RenkoChart.ToString();
                            }
                            else if (parent.ChartType() == WinFormChartConstant.ChartType.HeikinAshi)
                            {
                                chartType = WinFormChartConstant.ChartType.HeikinAshi.ToString();
                            }

                            prevY = parent.GetLayerLine(lastResult.Result, chartType);
                            // A NaN position means the level cannot be placed, so this series is
                            // skipped entirely, polyline included.
                            if (float.IsNaN(prevY))
                            {
                                continue;
                            }

                            var labelFont = new System.Drawing.Font(ZConstants.TextFontName, ZConstants.TextFontSize, ZConstants.TextFontStyle);
                            string criteria;
                            var pen = GetPenForOISupportResistance(key, oi, out criteria);

                            // The line is drawn only when it lies above the panel bottom. Its
                            // label is right-aligned 15 px from the right edge and 1 px below the
                            // line.
                            if (prevY < RectTop + RectHeight)
                            {
                                var size = drawingContext.MeasureString(lastResult.Result.ToString(currSymbol + "0.00"), drawFont);
                                drawingContext.DrawLine(pen, 0f, prevY, (float)RectWidth, prevY);
                                var brush = new SolidBrush(pen.Color);
                                drawingContext.DrawString(lastResult.Result.ToString(currSymbol + "0.00"), labelFont, brush, (float)RectWidth - (size.Width + 15f), prevY + 1f);
                            }
                        }

                        if (visibleResults.Count > 0)
                        {
                            // The index becomes relative to the first visible bar. With start
                            // point 50, result index 57 becomes 7, and any index at or before 50
                            // becomes 0.
                            int index = visibleResults[0].Index;

                            if (graphData.GraphStartPoint != 0)
                            {
                                if (graphData.GraphStartPoint < index)
                                {
                                    index -= graphData.GraphStartPoint;
                                }
                                else
                                {
                                    index = 0;
                                }
                            }

                            float firstLog = float.Parse(Math.Log10(Convert.ToDouble(visibleResults.First().Value)).ToString());
                            float minLog = Convert.ToSingle(minValue.ToString());
                            // Y is measured up from the panel bottom. With firstLog 2, minLog -2
                            // and 56 px per decade, the point sits 224 px above
                            // TopMarginDueToDesign + GraphHeight.
                            prevY = TopMarginDueToDesign + GraphHeight - (firstLog - minLog != 0f ? (firstLog - minLog) * yScale : 0f);

                            if (!float.IsNaN(prevY))
                            {
                                // X is the centre of the bar slot. With LeftMargin 10, index 7 and
                                // width 8 it is 10 + 56 - 4 = 62. The first point only seeds
                                // prevX/prevY. DrawLogScalePoint advances index, prevX and prevY
                                // by ref, so each segment starts where the last one ended.
                                prevX = LeftMargin + index * barWidth - barWidth / 2f;
                                index++;
                                visibleResults.Skip(1).ToList().ForEach(result => DrawLogScalePoint(drawingContext, result, ref index, ref prevX, ref prevY, minValue, yScale, barWidth, pens, ref isFirstPoint));
                            }
                        }
                    }
                }
                else
                {
                    // The dashed pen (3 px on, 3 px off, grid colour) draws the zero line for
                    // trending OI series.
                    DottedPen.Color = ZConstants.GridColor;
                    DottedPen.DashStyle = DashStyle.Dash;
                    DottedPen.DashPattern = new float[] { 3f, 3f };

                    if (results == null)
                    {
                        return;
                    }

                    Dictionary<string, List<ResultData>> resultsCopy;

                    lock (results)
                    {
                        resultsCopy = new Dictionary<string, List<ResultData>>(results);
                    }

                    foreach (string key in resultsCopy.Keys)
                    {
                        // For trending OI, a series whose matching text setting on TrendingOI is
                        // non-empty is not drawn. Each drawn series gets a dashed line at value 0
                        // and its own pens from the parent.
                        if (graphType == WinFormChartConstant.GraphType.TrendingOI)
                        {
                            pens.Clear();
                            var trendingOI = param as TrendingOI;

                            if (trendingOI != null)
                            {
                                if (key == optConst.DiffLine && !string.IsNullOrEmpty(trendingOI.DiffLine) ||
                                    key == optConst.TotalCallLine && !string.IsNullOrEmpty(trendingOI.TotalCallLine) ||
                                    key == optConst.TotalPutLine && !string.IsNullOrEmpty(trendingOI.TotalPutLine))
                                {
                                    continue;
                                }

                                float zeroLine = parent.GetLayerLine(0f, name);
                                if (zeroLine < RectTop + RectHeight)
                                {
                                    drawingContext.DrawLine(DottedPen, 0f, zeroLine, (float)RectWidth, zeroLine);
                                }

                                pens.Clear();
                                pens = parent.GetTrendingOIPens(trendingOI, key);
                            }
                        }

                        List<ResultData> visibleResults;
                        // The lock is on the same list object that results[key] holds, because
                        // both dictionaries share their lists.
                        lock (resultsCopy[key])
                        {
                            visibleResults = results[key].ToList().Where(res => IsDrawable(res)).ToList();
                        }

                        if (graphType == WinFormChartConstant.GraphType.OISupportResistance)
                        {
                            var oi = param as OISupportResistance;
                            if (oi == null || results == null || results[key].Count <= 0)
                            {
                                continue;
                            }

                            var lastResult = results[key].Last();
                            string chartType = WinFormChartConstant.ChartType.PriceOnly.ToString();

                            if (parent.ChartType() == WinFormChartConstant.ChartType.RenkoChart)
                            {
                                chartType = WinFormChartConstant.ChartType.RenkoChart.ToString();
                            }
                            else if (parent.ChartType() == WinFormChartConstant.ChartType.HeikinAshi)
                            {
                                chartType = WinFormChartConstant.ChartType.HeikinAshi.ToString();
                            }

                            // labelY is the pixel row of the level line for this series' last
                            // value.
                            labelY = parent.GetLayerLine(lastResult.Result, chartType);

                            // A series whose matching Call/Put setting holds text is skipped
                            // before its level line and polyline are drawn. DrawOIValues applies
                            // the same test to labels.
                            if (!string.IsNullOrEmpty(oi.Call1) && key.Contains(optConst.Call1) ||
                                !string.IsNullOrEmpty(oi.Call2) && key.Contains(optConst.Call2) ||
                                !string.IsNullOrEmpty(oi.Call3) && key.Contains(optConst.Call3) ||
                                !string.IsNullOrEmpty(oi.Put1) && key.Contains(optConst.Put1) ||
                                !string.IsNullOrEmpty(oi.Put2) && key.Contains(optConst.Put2) ||
                                !string.IsNullOrEmpty(oi.Put3) && key.Contains(optConst.Put3))
                            {
                                continue;
                            }

                            var labelFont = new System.Drawing.Font(ZConstants.TextFontName, ZConstants.TextFontSize, ZConstants.TextFontStyle);
                            string criteria;
                            var pen = GetPenForOISupportResistance(key, oi, out criteria);

                            // This follows the same placement rule as the log branch: the line
                            // must lie above the panel bottom, and the label sits right-aligned 15
                            // px from the edge.
                            if (labelY < RectTop + RectHeight)
                            {
                                var size = drawingContext.MeasureString(lastResult.Result.ToString(currSymbol + "0.00"), drawFont);
                                drawingContext.DrawLine(pen, 0f, labelY, (float)RectWidth, labelY);
                                var brush = new SolidBrush(pen.Color);
                                drawingContext.DrawString(lastResult.Result.ToString(currSymbol + "0.00"), labelFont, brush, (float)RectWidth - (size.Width + 15f), labelY + 1f);
                            }
                        }

                        if (visibleResults.Count > 0)
                        {
                            // This is the same start-point rebasing as in the log branch, e.g.
                            // index 57 with start 50 gives 7.
                            int index = visibleResults[0].Index;

                            if (graphData.GraphStartPoint != 0)
                            {
                                if (graphData.GraphStartPoint < index)
                                {
                                    index -= graphData.GraphStartPoint;
                                }
                                else
                                {
                                    index = 0;
                                }
                            }

                            float firstValue = visibleResults.First().Result;
                            float lowest = Convert.ToSingle(YMin.ToString());
                            // For the linear case, value 110 with YMin 100 and 14 px per unit sits
                            // 140 px above the bottom.
                            prevY = TopMarginDueToDesign + GraphHeight - (firstValue - lowest != 0f ? (firstValue - lowest) * yScale : 0f);

                            if (!float.IsNaN(prevY))
                            {
                                prevX = LeftMargin + index * barWidth - barWidth / 2f;
                                index++;
                                // The scale is recomputed directly in float; it gives the same
                                // pixels-per-unit figure as the string-converted value above.
                                yScale = (RectHeight - recClientAreaLabel.Height) / (MaxValue - YMin);

                                if (graphType == WinFormChartConstant.GraphType.TrendingOI)
                                {
                                    // Trending OI hands every visible result, including the first,
                                    // to DrawTrendingOIPoint. Other studies skip the first one
                                    // because it already seeded prevX/prevY.
                                    visibleResults.ToList().ForEach(result => DrawTrendingOIPoint(drawingContext, result, ref index, ref prevX, ref prevY, yScale, barWidth, pens, ref isFirstPoint));
                                }
                                else
                                {
                                    visibleResults.Skip(1).ToList().ForEach(result => DrawStudyPoint(drawingContext, result, ref index, ref prevX, ref prevY, yScale, barWidth, pens, ref isFirstPoint));
                                }
                            }
                        }
                    }
                }

                // Level labels are drawn last so they sit on top of the lines, using the map built
                // at the start of this method.
                DrawOIValues(drawingContext, location);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                // Out-of-range errors are reported the same way as any other exception, tagged
                // with the caller's location.
                GeneralEvents.Reference.RaiseGeneralCodeExceptionsEvent(this, new
                      GeneralCodeExceptionEventArgs("GraphDesigner", location, Utility.getErrorString(ex)));

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseGeneralCodeExceptionsEvent(this, new
                              GeneralCodeExceptionEventArgs("GraphDesigner", location, Utility.getErrorString(ex)));
            }
        }

        /// <summary>
        /// Draws the labels of the open interest support/resistance levels.
        /// </summary>
        /// <param name="gr"></param>
        private void DrawOIValues(System.Drawing.Graphics gr, string sChartType)
        {
            try
            {
                // Each entry in the map is one price level, and all of its labels are laid out on
                // one row.
                if (dictOISRStudyKeys.Count > 0)
                {
                    for (int i = 0; i < dictOISRStudyKeys.Count; i++)
                    {
                        // Labels at a level start near the left edge. pxCustom accumulates label
                        // widths, so the first label is drawn at x = 1 + 1 + 3 = 5 and each later
                        // one after the widths before it.
                        PointF pt = new PointF(); pt.X = 1;
                        // The level is mapped with the parent's domain type for the price-only
                        // chart, whatever the actual chart type is.
                        var chartType = parent.DomainType(WinFormChartConstant.ChartType.PriceOnly.ToString());
                        // ElementAt walks the dictionary in enumeration order to fetch the i-th
                        // level and its labels.
                        var value1 = dictOISRStudyKeys.ElementAt(i);
                        var strLayerLine = parent.GetLayerLine(value1.Key, chartType);
                        var CustomLables = dictOISRStudyKeys[value1.Key];
                        float pxCustom = 1; System.Drawing.Font fnCustom = new System.Drawing.Font(ZConstants.TextFontName, ZConstants.TextFontSize, ZConstants.TextFontStyle);

                        if (graphType == WinFormChartConstant.GraphType.OISupportResistance)
                        {
                            var oi = param as OISupportResistance;
                            foreach (var lbl in CustomLables)
                            {
                                // Only mandatory labels are drawn. DrawGraph creates every entry
                                // with this flag set.
                                if (lbl.IsMandatory)
                                {
                                    var str = lbl.Value;
                                    var szCustom = gr.MeasureString(str, drawFont);
                                    var bshCustom = new SolidBrush(lbl.Pen.Color);

                                    // Labels whose criteria match a Call/Put setting that holds
                                    // text are skipped. continue also leaves pxCustom unchanged,
                                    // so the next label takes their place.
                                    if (!string.IsNullOrEmpty(oi.Call1) && lbl.Criteria.Contains(optConst.Call1) ||
                                        !string.IsNullOrEmpty(oi.Call2) && lbl.Criteria.Contains(optConst.Call2) ||
                                        !string.IsNullOrEmpty(oi.Call3) && lbl.Criteria.Contains(optConst.Call3) ||
                                        !string.IsNullOrEmpty(oi.Put1) && lbl.Criteria.Contains(optConst.Put1) ||
                                        !string.IsNullOrEmpty(oi.Put2) && lbl.Criteria.Contains(optConst.Put2) ||
                                        !string.IsNullOrEmpty(oi.Put3) && lbl.Criteria.Contains(optConst.Put3))
                                    {
                                        continue;
                                    }

                                    // A label is drawn only when its level lies inside the panel
                                    // with room for the text height below it, and only if it fits
                                    // within the panel width.
                                    if (strLayerLine > RectTop && strLayerLine < RectTop + RectHeight - szCustom.Height)
                                    {
                                        if (pt.X + pxCustom + szCustom.Width < this.RectWidth)
                                            gr.DrawString(str, fnCustom, bshCustom, pt.X + pxCustom + 3, strLayerLine + 3);
                                    }
                                    // The width is added even when the label was not drawn, so
                                    // later labels at the same level keep their positions.
                                    pxCustom += szCustom.Width;
                                }
                            }
                        }
                    }
                }
            }
            catch (ArgumentOutOfRangeException ex)
            {

                // The chart-type argument serves only as the location reported with the error.
                GeneralEvents.Reference.RaiseGeneralCodeExceptionsEvent(this, new
                                      GeneralCodeExceptionEventArgs("GraphDesigner", sChartType, Utility.getErrorString(ex)));

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseGeneralCodeExceptionsEvent(this, new
                                     GeneralCodeExceptionEventArgs("GraphDesigner", sChartType, Utility.getErrorString(ex)));
            }

        }

        /// <summary>
        /// Draws the total difference legend of the trending OI study.
        /// Returns false when nothing more is to be drawn.
        /// </summary>
        private bool DrawLegendTrendingTotalOI(Graphics drawingContext)
        {
            // Every graph type other than trending OI falls through to true and leaves the drawing
            // unchanged.
            if (graphType == WinFormChartConstant.GraphType.TrendingOI)
            {
                var to = param as TrendingOI;

                if (to != null)
                {
                    if (parent.ChartType() == WinFormChartConstant.ChartType.RenkoChart)
                    {
                        // On a Renko chart the trending OI study draws nothing further; DrawGraph
                        // returns when it sees false.
                        return false;
                    }

                    var drawingFont = new System.Drawing.Font(ZConstants.TextFontName, ZConstants.TextFontSize, ZConstants.TextFontStyle);
                    var brTextColor = new System.Drawing.SolidBrush(greenPen.Color);

                    // Only the first series is checked. If it is empty or all of its entries are
                    // flagged IsDrawn (10 of 10, say), a warning text replaces the total. With 9
                    // of 10 flagged, the total legend is shown instead.
                    var drawnKeys = to.DictResults.First().Value.Count(x => x.IsDrawn);
                    var correctCount = to.DictResults.First();

                    if (correctCount.Value.Count <= 0 || correctCount.Value.Count == drawnKeys)
                    {
                        CommonDrawing(drawingContext, @"(Hide TOI labels,results are incorrect)");
                    }
                    else
                    {
                        // The total legend is written in the green pen's colour at 5 px from the
                        // left and 5 px below the top margin.
                        drawingContext.DrawString(string.Format(@"Total Difference ({0})", to.TotalOIRouter), drawingFont, brTextColor, 5, TopMarginDueToDesign + 5);
                    }
                }
            }

            // True tells DrawGraph to go on with the scale, lines and labels.
            return true;
        }
    }
}
