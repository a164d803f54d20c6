/*
 * Draws a Donchian channel indicator onto a chart surface with GDI+, as one part of the graph
 * designer. DrawDonchian takes a copy of the indicator's filtered series under locks and keeps
 * only the points whose X index falls inside the visible window. It maps each point to screen
 * coordinates from the bar width and the screen's Y range, then joins consecutive points with the
 * upper, center and lower pens, taken in the order the series are enumerated. The upper and lower
 * points collected along the way then outline an optional shaded polygon between the bands.
 * Exceptions raised while drawing are logged and not rethrown, so a failed draw can leave the
 * chart partly painted.
 */
namespace Pelralix.TradeTiger.Chart
{
    #region Imports

    using Global;
    using Indicators;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Threading;

    #endregion

    public partial class GraphDesigner : IDisposable
    {
        /// <summary>
        /// Draws only when Indicator is a DonchianChannel and the graph name matches the combined
        /// band name exactly; otherwise it returns with nothing drawn.
        /// </summary>
        private void DrawDonchian(Graphics myGraphics)
        {
            // Declared outside the try so that both finally blocks can see and dispose it.
            SolidBrush shadingBrush = null;
            try
            {
                List<PointF> polygonPoint = new List<PointF>();
                List<PointF> upperListPoint = new List<PointF>();
                List<PointF> lowerListPoint = new List<PointF>();

                var pa = this.Indicator as DonchianChannel;

                if (pa == null)
                {
                    return;
                }

                this.graphInitialization(myGraphics);

                bool isDonchianChannel = this.IsSelfGraph;

                // Any other graph name leaves after graphInitialization without drawing.
                if (this.name.Equals("Lower Band,Upper Band"))
                {
                    float actualBarSize = parent.ActualBarSize;

                    Dictionary<String, List<ResultData>> DataKeylist = new Dictionary<string, List<ResultData>>();

                    var unsortedFilteredDataKeyList = pa.GetFilteredDatasList();
                    bool bLock = false;
                    try
                    {
                        // The lock is taken on the dictionary from the first call, and the copy is
                        // made from a second call. The copy fixes the key set for the loops below,
                        // but the lists inside stay shared and are locked one by one later.
                        Monitor.Enter(unsortedFilteredDataKeyList, ref bLock);

                        DataKeylist = new Dictionary<string, List<ResultData>>(pa.GetFilteredDatasList());
                    }
                    finally
                    {
                        if (bLock)
                            Monitor.Exit(unsortedFilteredDataKeyList);
                    }

                    float xVal = 0f;
                    float yVal = 0f;

                    // A negative bar width ends the draw before anything is painted.
                    if (actualBarSize < 0)
                        return;

                    if (this.isSelfGraph)
                    {
                        this.DrawingBorderLableArea(myGraphics, false, false, Convert.ToSingle(this.ScreenYMax.ToString()), Convert.ToSingle(this.ScreenYMin.ToString()));
                    }

                    List<Pen> linePens = new List<Pen>();
                    linePens.Add(GlobalDesign.GetPen(pa.UpperlineProp.Color, (int)pa.UpperlineProp.Transparency));
                    linePens.Add(GlobalDesign.GetPen(pa.CenterlineProp.Color, (int)pa.CenterlineProp.Transparency));
                    linePens.Add(GlobalDesign.GetPen(pa.LowerlineProp.Color, (int)pa.LowerlineProp.Transparency));

                    // Pen index per series: 0 upper, 1 center, 2 lower. It advances once per key
                    // and is capped at 2, so a fourth or later series reuses the lower pen and
                    // also feeds the lower point list.
                    int i = 0;

                    float unitSpan = Convert.ToSingle(Convert.ToDouble(Convert.ToDecimal(this.ScreenYMin)).ToString());
                    float unitPrice;
                    // Despite its name, this is pixels per price unit: drawable width divided by
                    // the visible price range. For example, (800 - 50) / 15 gives 50.
                    float nBarsOnScreen = (this.GraphWidth - this.recClientAreaLabel.Width) / Convert.ToSingle((this.ScreenYMax - this.ScreenYMin).ToString());

                    int zVal = 0;

                    // The lambda captures xVal, yVal, zVal and i from the loops below. Each call
                    // draws one segment from the previous point to this item and makes this item
                    // the new previous point.
                    Action<ResultData> drawNextPoint = item =>
                    {
                        float nextX = this.GraphXPos + zVal * actualBarSize - actualBarSize / 2f;
                        // zVal advances before the NaN check, so a skipped point still leaves a
                        // one-bar gap on the X axis.
                        zVal++;

                        // Example: paddings summing to 10, item.Y 101, unitSpan 100 and a scale of
                        // 5 give 10 - 1 * 5 = 5.
                        float nextY = this.TopPadding + this.BottomPadding - (item.Y - unitSpan) * nBarsOnScreen;
                        if (float.IsNaN(nextY))
                            return;

                        if (i < linePens.Count && linePens[i] != null)
                            myGraphics.DrawLine(linePens[i], xVal, yVal, nextX, nextY);

                        // Center-line points are not kept; only the first and last pens' points
                        // feed the shading.
                        if (i == 0)
                            upperListPoint.Add(new PointF(nextX, nextY));
                        else if (i == linePens.Count - 1)
                            lowerListPoint.Add(new PointF(nextX, nextY));

                        xVal = nextX;
                        yVal = nextY;
                    };

                    if (isDonchianChannel)
                    {
                        float minValue = this.ScreenYMin;

                        // A non-positive minimum is raised to 0.01, so the self graph's base price
                        // is always above zero.
                        if (minValue <= 0f)
                            minValue = 0.01f;

                        unitSpan = Convert.ToSingle(Convert.ToDouble(Convert.ToDecimal(minValue)).ToString());
                        unitPrice = Convert.ToSingle(Convert.ToDouble(Convert.ToDecimal(this.ScreenYMax)).ToString());

                        // The scale is recomputed from the clamped minimum, so this branch maps
                        // its own range rather than the one set above.
                        nBarsOnScreen = (this.GraphWidth - this.recClientAreaLabel.Width) / Convert.ToSingle((unitPrice - unitSpan).ToString());

                        foreach (string key in DataKeylist.Keys)
                        {
                            List<ResultData> YDataSeries;
                            // The per-series lock is held only while the list is copied.
                            lock (DataKeylist[key])
                                YDataSeries = DataKeylist[key].ToList();
                            // The window is inclusive and reaches one index past XEndIndex, so the
                            // line extends to the next bar.
                            YDataSeries = YDataSeries.Where(dataItem => dataItem.X >= this.graphData.XStartIndex && dataItem.X <= this.graphData.XEndIndex + 1).ToList();

                            if (YDataSeries.Count() > 0)
                            {
                                // zVal becomes the bar slot of the first visible point relative to
                                // the window start. For example, with XStartIndex 100 and a first
                                // X of 105, the slot is 5. When the first X equals XStartIndex the
                                // slot is 0, and when XStartIndex is 0 the raw X is used.
                                zVal = YDataSeries[0].X;
                                if (this.graphData.XStartIndex == 0)
                                    zVal = YDataSeries[0].X;
                                else if (this.graphData.XStartIndex < zVal)
                                    zVal -= this.graphData.XStartIndex;
                                else
                                    zVal = 0;

                                float firstY = Convert.ToSingle(Convert.ToDouble(Convert.ToDecimal(YDataSeries.First().Y)).ToString());
                                float baseY = Convert.ToSingle(unitSpan.ToString());

                                // The ternary returns 0 for a zero offset. Without it, an infinite
                                // scale (ScreenYMax equal to the minimum) would turn 0 * infinity
                                // into NaN.
                                yVal = this.TopPadding + this.BottomPadding -
                                       (firstY - baseY != 0f ? (firstY - baseY) * nBarsOnScreen : 0f);

                                // A NaN start skips the whole series, and the pen index still
                                // advances for it.
                                if (float.IsNaN(yVal))
                                {
                                    if (i < 2)
                                        i++;
                                    continue;
                                }

                                // The first point only sets the start position; Skip(1) then draws
                                // every later point as a segment from its predecessor.
                                xVal = this.GraphXPos + zVal * actualBarSize - actualBarSize / 2f;
                                zVal++;

                                YDataSeries.Skip(1).ToList().ForEach(drawNextPoint);
                            }

                            // The pen still advances for a series with no visible points, which
                            // keeps pen order tied to key order.
                            if (i < 2)
                                i++;
                        }
                    }
                    else
                    {
                        // This branch keeps the unclamped ScreenYMin and the scale computed before
                        // the lambda.
                        foreach (string key in DataKeylist.Keys)
                        {
                            List<ResultData> filteredOutData = new List<ResultData>();
                            List<ResultData> seriesCopy = new List<ResultData>();
                            List<ResultData> series = DataKeylist[key];

                            bLock = false;
                            try
                            {
                                // The ref flag makes sure Monitor.Exit runs only if the lock was
                                // actually taken.
                                Monitor.Enter(series, ref bLock);

                                seriesCopy = DataKeylist[key].ToList();
                            }
                            finally
                            {
                                if (bLock)
                                    Monitor.Exit(series);
                            }

                            try
                            {
                                int j = 0;
                                while (j < seriesCopy.Count)
                                {
                                    // A failure on one element is logged and the scan moves on to
                                    // the next element.
                                    try
                                    {
                                        if (seriesCopy[j].X >= this.graphData.XStartIndex && seriesCopy[j].X <= this.graphData.XEndIndex + 1)
                                            filteredOutData.Add(seriesCopy[j]);
                                    }
                                    catch (Exception msg)
                                    {
                                        GeneralEvents.Reference.WriteLog(this, "GraphDesigner : DrawStudy : " + StrEx.GetString(msg));
                                    }
                                    j++;
                                }
                            }
                            catch (Exception ex)
                            {
                                GeneralEvents.Reference.WriteLog(this, "GraphDesigner : DrawStudy : " + StrEx.GetString(ex));
                            }

                            if (filteredOutData.Count() > 0)
                            {
                                zVal = filteredOutData[0].X;
                                if (this.graphData.XStartIndex == 0)
                                    zVal = filteredOutData[0].X;
                                else if (this.graphData.XStartIndex < zVal)
                                    zVal -= this.graphData.XStartIndex;
                                else
                                    zVal = 0;

                                float firstY = filteredOutData.First().Y;
                                // baseY uses the same ScreenYMin base as unitSpan in the lambda,
                                // so the first point lines up with the rest.
                                float baseY = Convert.ToSingle(this.ScreenYMin.ToString());

                                yVal = this.TopPadding + this.BottomPadding -
                                       (firstY - baseY != 0f ? (firstY - baseY) * nBarsOnScreen : 0f);

                                if (float.IsNaN(yVal))
                                {
                                    if (i < 2)
                                        i++;
                                    continue;
                                }

                                xVal = this.GraphXPos + zVal * actualBarSize - actualBarSize / 2f;
                                zVal++;

                                filteredOutData.Skip(1).ToList().ForEach(drawNextPoint);
                            }

                            if (i < 2)
                                i++;
                        }
                    }

                    try
                    {
                        if (pa.Shadding.IsEnabled)
                        {
                            // If either band has no points, the draw is logged and ends here; both
                            // finally blocks still run.
                            if (upperListPoint.Count == 0 || lowerListPoint.Count == 0)
                            {
                                GeneralEvents.Reference.WriteLog(this, "GraphDesigner : DrawDonchian : no band points");
                                return;
                            }
                            polygonPoint.Clear();

                            // The polygon runs along the upper band left to right, then along the
                            // reversed lower band right to left, and closes on the first upper
                            // point.
                            polygonPoint.AddRange(upperListPoint);

                            lowerListPoint.Reverse();

                            polygonPoint.AddRange(lowerListPoint);

                            polygonPoint.Add(upperListPoint.First());

                            // Transparency on a 0–10 scale is mapped to alpha 0–255. For example,
                            // 4 gives 4 * 255 / 10 = 102.
                            shadingBrush = new SolidBrush(GlobalDesign.GetColor((int)(pa.Shadding.Transparency * 255f / 10f), pa.Shadding.Color));

                            myGraphics.FillPolygon(shadingBrush, polygonPoint.ToArray());
                        }
                    }
                    catch (Exception e)
                    {
                        GeneralEvents.Reference.WriteLog(this, String.Concat(e.GetType().Name, " : GraphDesigner : DrawDonchian : ", this.name, StrEx.GetString(e)));
                    }
                    finally
                    {
                        // Disposes the brush right after filling; the outer finally checks the
                        // same variable again.
                        if (shadingBrush != null)
                        {
                            shadingBrush.Dispose();
                        }
                    }
                }
            }
            catch (ArgumentOutOfRangeException x)
            {
                // All three handlers log the exception type, the method and the graph name in the
                // same format.
                GeneralEvents.Reference.WriteLog(this, String.Concat(x.GetType().Name, " : GraphDesigner : DrawDonchian : ", this.name, StrEx.GetString(x)));
            }
            catch (InvalidOperationException e)
            {
                GeneralEvents.Reference.WriteLog(this, String.Concat(e.GetType().Name, " : GraphDesigner : DrawDonchian : ", this.name, StrEx.GetString(e)));
            }
            catch (Exception a)
            {
                GeneralEvents.Reference.WriteLog(this, String.Concat(a.GetType().Name, " : GraphDesigner : DrawDonchian : ", this.name, StrEx.GetString(a)));
            }
            finally
            {
                if (shadingBrush != null)
                {
                    shadingBrush.Dispose();
                }
            }
        }



        /// <summary>
        /// Same inclusive window test as the inline filters: XStartIndex through XEndIndex + 1.
        /// </summary>
        private bool DelFilteredData(ResultData a)
        {
            return a.X >= this.graphData.XStartIndex && a.X <= this.graphData.XEndIndex + 1;
        }


        /// <summary>
        /// Identical predicate to DelFilteredData.
        /// </summary>
        private bool GetFilteredData(ResultData a)
        {
            return a.X >= this.graphData.XStartIndex && a.X <= this.graphData.XEndIndex + 1;
        }
    }
}
