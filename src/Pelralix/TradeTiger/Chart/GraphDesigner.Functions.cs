/*
 * Draws the Ichimoku indicator on the header price panel: it takes a snapshot of the indicator's
 * named line series, picks a non-empty series to check against the visible bar window, and then
 * plots every line on either a linear or a base-10 logarithmic price scale. A private context
 * object carries the scale and the running pixel position into the per-point plotting helpers, and
 * collects the Senkou span points they produce. After all lines are plotted, consecutive span A/B
 * point pairs are joined into quadrilaterals and filled as the cloud, coloured by which span lay
 * on top. Any failure is reported through the debug information event instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphDesigner : IDisposable
    {
        /// <summary>
        /// Scale and position state shared while the Ichimoku lines are plotted.
        /// </summary>
        private sealed class IchimokuPlotContext
        {
            /// <summary>
            /// Horizontal pixel width of one bar, taken from the chart's price scale.
            /// </summary>
            public float BarSpace;
            /// <summary>
            /// Bottom of the vertical scale; on the logarithmic path this holds the log10 of the
            /// lowest price.
            /// </summary>
            public float LowValue;
            /// <summary>
            /// Pixels per price unit, or per log10 unit on the logarithmic path.
            /// </summary>
            public float RatioForY;
            /// <summary>
            /// Seeded with each line's first point before the remaining values are handed to the
            /// plotting helpers.
            /// </summary>
            public float LastX;
            public float LastY;
            /// <summary>
            /// These lists start empty for each paint and are read by the cloud fill once every
            /// line has been plotted.
            /// </summary>
            public List<IchiMokuData> SpanAData;
            public List<IchiMokuData> SpanBData;
        }

        #region PaintBorder
        /// <summary>
        /// this function draws the Ichimoku lines and cloud on the header graph
        /// </summary>
        /// <param name="graph"></param>
        /// <param name="Name"></param>
        /// <param name="hideIndicator"></param>
        void Draw(Graphics graph, string Name, bool hideIndicator = false)
        {
            Font Font = null;
            Pen pen = null;
            SolidBrush alBrush = null;
            Pen pen3 = null;
            try
            {
                // Every GDI object created in this method is disposed in the finally block,
                // including after an early return.
                pen3 = new Pen(ColorsConfiguration.Ichimoku.ForeColor);
                var ichimoku = this.GraphIndicator as Ichimoku;
                InitializeGraphics(graph);
                // Nothing is drawn for this chart type; graphics setup has already run, so it
                // happens on every paint.
                if (string.Equals(parent.ChartSettings.ChartType, Resources.strChartType))
                {
                    return;
                }
                Font = new Font(ColorsConfiguration.Color5219.Fonttype, (float)(ColorsConfiguration.Color5219.Size), (FontStyle)(ColorsConfiguration.Color5219.Style));
                // Only the header panel gets the Ichimoku lines and cloud; any other panel name
                // draws nothing.
                if (string.Equals(Name, Resources.strHeader))
                {
                    var context = new IchimokuPlotContext();
                    context.BarSpace = OHLCFormat.GetPriceScale(parent);
                    Dictionary<string, List<ResultData>> indicatorValues = null;
                    if (ichimoku != null)
                    {
                        Dictionary<string, List<ResultData>> result = ichimoku.getIndicatorValues();
                        // Holds the lock on the returned dictionary while a new dictionary is
                        // built from it, so the loops below enumerate a copy of its key set.
                        lock (result)
                        {
                            indicatorValues = new Dictionary<string, List<ResultData>>(ichimoku.getIndicatorValues());
                        }
                    }
                    context.LastX = 0f;
                    context.LastY = 0f;
                    alBrush = new SolidBrush(ColorsConfiguration.Color5219.ForeColor);
                    if (indicatorValues == null)
                    {
                        return;
                    }

                    // A missing key throws KeyNotFoundException, which the general catch below
                    // logs.
                    List<ResultData> lineValues = indicatorValues[ColorsConfiguration.KijunSen.IndicatorName];
                    // If Kijun-sen is empty, the lines are tried in the order Tenkan-sen, Chinkou
                    // span, Senkou span A, Senkou span B, and painting stops when all five are
                    // empty. This series is used only for the visibility check below.
                    if (lineValues.Count == 0)
                    {
                        lineValues = indicatorValues[ColorsConfiguration.TenkanSen.IndicatorName];
                        if (lineValues.Count == 0)
                        {
                            lineValues = indicatorValues[ColorsConfiguration.ChinkouSpan.IndicatorName];
                        }
                        if (lineValues.Count == 0)
                        {
                            lineValues = indicatorValues[ColorsConfiguration.SenkouSpanA.IndicatorName];
                        }
                        if (lineValues.Count == 0)
                        {
                            lineValues = indicatorValues[ColorsConfiguration.SenkouSpanB.IndicatorName];
                        }
                        if (lineValues.Count == 0)
                        {
                            return;
                        }
                    }

                    context.SpanAData = new List<IchiMokuData>();
                    context.SpanBData = new List<IchiMokuData>();
                    bool? isCloudUp = null;
                    bool isLogScale = IsLogarithmicScale;

                    // When the chosen series lies outside the visible bars, the second and then
                    // the third key in the dictionary's enumeration order are tried; painting
                    // stops unless one of them is non-empty and visible. If the second key's
                    // series is empty, painting goes on.
                    if (IsOutsideVisibleBars(lineValues))
                    {
                        if (indicatorValues.Count > 1)
                        {
                            lineValues = indicatorValues[indicatorValues.Keys.ToList().Skip(1).First()];
                            if (lineValues.Count > 0)
                            {
                                if (IsOutsideVisibleBars(lineValues))
                                {
                                    bool isVisible = false;
                                    if (indicatorValues.Count > 2)
                                    {
                                        lineValues = indicatorValues[indicatorValues.Keys.ToList().Skip(2).First()];
                                        isVisible = lineValues.Count > 0 && !IsOutsideVisibleBars(lineValues);
                                    }
                                    if (!isVisible)
                                    {
                                        return;
                                    }
                                }
                            }
                        }
                    }

                    // A negative bar spacing means no usable horizontal scale, so nothing is
                    // plotted.
                    if (context.BarSpace < 0f)
                    {
                        return;
                    }
                    if (isSelfGraph)
                    {
                        DrawGraphBorder(graph, false, false, Convert.ToSingle(HightestPrice.ToString()), Convert.ToSingle(LowestPrice.ToString()));
                    }

                    float highValue;
                    context.LowValue = Convert.ToSingle(Math.Log10(Convert.ToDouble(LowestPrice)).ToString());
                    highValue = Convert.ToSingle(Math.Log10(Convert.ToDouble(HightestPrice)).ToString());
                    // Linear scale example: if the price area spans 200 pixels between the label
                    // top and PriceAreaBottom, with highest 120 and lowest 100, the ratio is 200 /
                    // 20 = 10 pixels per price unit.
                    context.RatioForY = (PriceAreaBottom - recClientAreaLabel.Y) / float.Parse((HightestPrice - LowestPrice).ToString());

                    if (isLogScale)
                    {
                        // Log10 of zero is negative infinity and of a negative number is NaN, so
                        // the lower bound is clamped to 0.01 before the scale is built.
                        float lowestPrice = LowestPrice;
                        if (lowestPrice <= 0f)
                        {
                            lowestPrice = 0.01f;
                        }
                        context.LowValue = Convert.ToSingle(Math.Log10(Convert.ToDouble(lowestPrice)).ToString());
                        highValue = Convert.ToSingle(Math.Log10(Convert.ToDouble(HightestPrice)).ToString());
                        // Log scale example: lowest 10 and highest 100 give log bounds 1 and 2, so
                        // 200 pixels / 1 = 200 pixels per decade; a value of about 31.6 has log
                        // 1.5 and sits 100 pixels above the bottom.
                        context.RatioForY = (PriceAreaBottom - recClientAreaLabel.Y) / float.Parse((highValue - context.LowValue).ToString());

                        foreach (string keyName in indicatorValues.Keys)
                        {
                            List<ResultData> lineItems = indicatorValues[keyName].ToList().Where(r => IsPlottableIchimokuValue(r)).ToList();
                            if (lineItems.Count() > 0)
                            {
                                // Bar numbers are made relative to the first plotted bar. With
                                // PlottingStarts 40, bar 55 becomes index 15; a bar at or before
                                // 40 becomes 0; with PlottingStarts 0 the raw bar number is used.
                                int barIndex = Convert.ToInt32(lineItems[0].Barnumber);
                                if (graphData.PlottingStarts == 0)
                                {
                                    barIndex = Convert.ToInt32(lineItems[0].Barnumber);
                                }
                                else if (graphData.PlottingStarts < barIndex)
                                {
                                    barIndex = barIndex - graphData.PlottingStarts;
                                }
                                else
                                {
                                    barIndex = 0;
                                }
                                float firstValue = Convert.ToSingle(Math.Log10(Convert.ToDouble(lineItems.First().values)).ToString());
                                float lowValue = float.Parse(context.LowValue.ToString());
                                // Y grows downward, so the scaled distance above the low bound is
                                // subtracted from the bottom of the price area at HeaderHeight +
                                // PriceAreaHeight.
                                context.LastY = HeaderHeight + PriceAreaHeight - (firstValue - lowValue != 0f ? (firstValue - lowValue) * context.RatioForY : 0f);
                                // A NaN start, such as the log of a negative value, skips the
                                // whole line.
                                if (float.IsNaN(context.LastY))
                                {
                                    continue;
                                }
                                // Centres the point in its bar slot: ExtraBarSpace 10, index 15
                                // and BarSpace 8 give 10 + 120 − 4 = 126.
                                context.LastX = ExtraBarSpace + barIndex * context.BarSpace - context.BarSpace / 2f;
                                barIndex++;
                                // The first value was used as the start point, so only the rest
                                // are passed on; barIndex goes by ref so each helper call can
                                // advance it.
                                lineItems.Skip(1).ToList().ForEach(r => PlotIchimokuLogValue(graph, pen3, context, keyName, ref barIndex, r));
                            }
                        }
                    }
                    else
                    {
                        pen = new Pen(greenPen.Color, greenPen.Width);
                        pen.DashStyle = DashStyle.Dash;
                        pen.DashPattern = new float[] { 5f, 17f };

                        foreach (string keyName in indicatorValues.Keys)
                        {
                            List<ResultData> lineItems = indicatorValues[keyName].ToList().Where(r => IsPlottableIchimokuValue(r)).ToList();
                            if (lineItems.Count() > 0)
                            {
                                int barIndex = Convert.ToInt32(lineItems[0].Barnumber);
                                if (graphData.PlottingStarts == 0)
                                {
                                    barIndex = Convert.ToInt32(lineItems[0].Barnumber);
                                }
                                else if (graphData.PlottingStarts < barIndex)
                                {
                                    barIndex = barIndex - graphData.PlottingStarts;
                                }
                                else
                                {
                                    barIndex = 0;
                                }
                                // Same start-point calculation as the logarithmic branch, but on
                                // raw prices with LowestPrice as the lower bound.
                                float firstValue = Convert.ToSingle(lineItems.First().values);
                                float lowValue = float.Parse(LowestPrice.ToString());
                                context.LastY = HeaderHeight + PriceAreaHeight - (firstValue - lowValue != 0f ? (firstValue - lowValue) * context.RatioForY : 0f);
                                if (float.IsNaN(context.LastY))
                                {
                                    continue;
                                }
                                context.LastX = ExtraBarSpace + barIndex * context.BarSpace - context.BarSpace / 2f;
                                barIndex++;
                                // As in the logarithmic branch, the remaining values go to the
                                // linear helper with the shared context and a by-ref bar index.
                                lineItems.Skip(1).ToList().ForEach(r => PlotIchimokuValue(graph, pen3, context, keyName, ref barIndex, r));
                            }
                        }
                    }

                    try
                    {
                        // Slots 0 and 1 hold the previous span A/B pair, slots 2 and 3 the current
                        // pair.
                        PointF[] cloudPoints = new PointF[4];
                        // Join keeps only indexes present in both span lists. Span A counts as
                        // above when its Y is smaller, since screen Y grows downward.
                        var spans = context.SpanAData.Join(context.SpanBData, a => a.Index, b => b.Index, (a, b) => new { a.Index, SpanA = a.Point, SpanB = b.Point, IsSpanAAbove = a.Point.Y < b.Point.Y });
                        foreach (var span in spans)
                        {
                            cloudPoints[2] = span.SpanA;
                            cloudPoints[3] = span.SpanB;
                            // On the first pair, slots 0 and 1 still hold default points, so no
                            // polygon is filled until a previous pair exists; a point with a zero
                            // coordinate also suppresses the fill.
                            if (cloudPoints[0].Y != 0f && cloudPoints[0].X != 0f && cloudPoints[1].Y != 0f && cloudPoints[1].X != 0f)
                            {
                                // Reordering to prevA, prevB, curB, curA traces the quadrilateral
                                // around its edge, so the polygon does not cross itself.
                                cloudPoints[2] = span.SpanB;
                                cloudPoints[3] = span.SpanA;
                                if (ichimoku != null && Convert.ToBoolean(ichimoku.CloudArea))
                                {
                                    // The colour follows the previous pair's ordering, so each
                                    // segment is shaded by which span was on top at its left edge.
                                    if (isCloudUp == true)
                                    {
                                        // The bar width setting is read as opacity in tenths: 4
                                        // gives 4 × 255 / 10 = 102 and 10 gives 255; a result
                                        // outside 0–255 makes Color.FromArgb throw, which the
                                        // catch below logs.
                                        float alpha = ichimoku.Cloud1.HistogramBarWidth * 255 / 10;
                                        IchimokuFillBrush.Color = Color.FromArgb((int)alpha, ichimoku.Cloud1.HistogramBackColor);
                                        graph.FillPolygon(IchimokuFillBrush, cloudPoints);
                                    }
                                    else if (isCloudUp == false)
                                    {
                                        float alpha = ichimoku.Cloud0.HistogramBarWidth * 255 / 10;
                                        IchimokuFillBrush.Color = Color.FromArgb((int)alpha, ichimoku.Cloud0.HistogramBackColor);
                                        graph.FillPolygon(IchimokuFillBrush, cloudPoints);
                                    }
                                }
                            }
                            // The current pair becomes the left edge of the next segment.
                            cloudPoints[0] = span.SpanA;
                            cloudPoints[1] = span.SpanB;
                            isCloudUp = span.IsSpanAAbove;
                        }
                    }
                    catch (Exception ex)
                    {
                        // A cloud failure is logged with the Ichimoku error text; lines already
                        // plotted stay on the surface.
                        GeneralEvents.Reference.Raise_Debug_Information_Event(this, ex.Message + Resources.strIchimokuError + Name + ex.StackTrace);
                    }
                }
            }
            catch (ArgumentOutOfRangeException SevException)
            {
                // Specific exception types are caught first, but all three handlers report in the
                // same way.
                GeneralEvents.Reference.Raise_Debug_Information_Event(this, SevException.Message + Resources.strPaintError + Name + SevException.StackTrace);
            }
            catch (InvalidOperationException en)
            {
                GeneralEvents.Reference.Raise_Debug_Information_Event(this, en.Message + Resources.strPaintError + Name + en.StackTrace);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise_Debug_Information_Event(this, ex.Message + Resources.strPaintError + Name + ex.StackTrace);
            }
            finally
            {
                if (pen != null)
                { pen.Dispose(); }
                if (alBrush != null)
                { alBrush.Dispose(); }
                if (Font != null)
                { Font.Dispose(); }
                if (pen3 != null)
                { pen3.Dispose(); }
            }

        }

        /// <summary>
        /// Reports whether a series lies wholly outside the plotted range: it starts after
        /// PlottingOffset plus the item count (offset 100 and 50 items put bar 160 outside) or ends
        /// before PlottingStarts. First and Last throw on an empty list, so callers check the count
        /// first.
        /// </summary>
        private bool IsOutsideVisibleBars(List<ResultData> lineValues)
        {
            return Convert.ToInt32(lineValues.First().Barnumber) > graphData.PlottingOffset + parent.DataItems.Count() || Convert.ToInt32(lineValues.Last().Barnumber) < graphData.PlottingStarts;
        }

        #endregion PaintBorder

    }

}
