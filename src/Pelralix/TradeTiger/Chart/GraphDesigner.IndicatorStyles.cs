/*
 * Draws the result series of a chart study onto a GDI+ surface in five styles: a connected line,
 * zero-based vertical bars, two-pixel-step lines for the Signal and Average outputs, and a stepped
 * line. Each method reads its rows from the study's resultData dictionary, which it gets by
 * casting graphData.studyObject. It then sets or checks the pane's y-axis bounds and draws the
 * scales. After that it turns each value into a pixel row with the factor (client width minus
 * label width) divided by the axis span. Every method catches all exceptions and reports them
 * through GeneralEvents.Reference.RaiseError, so painting continues after a failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Global;
using System.Drawing;


namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphDesigner
    {
        /// <summary>
        /// Draws the study's own "Output" rows as a line, one pixel per row, on a linear or log
        /// axis. A row at startPosition sets where the line begins.
        /// </summary>
        private void drawSimpleIndicator(Graphics g)
        {
            try
            {
                IStudy study = (IStudy)graphData.studyObject;
                // Only rows whose outputName matches the study name are kept, so other series
                // stored under "Output" are ignored.
                List<ResultData> resultToDraw = study.resultData["Output"].ToList().Where(title => title.outputName == study.studyName).ToList();
                // An empty list and a list whose values are all zero are treated alike: both show
                // the "Data is null" notice and nothing is drawn.
                if (resultToDraw.Count == 0 || resultToDraw.Count(res => res.outputValue == 0) == resultToDraw.Count)
                {
                    AddError(g, "Data is null");
                }
                else if (resultToDraw.Count > 0)
                {
                    // When both bounds equal -9999 the method returns without drawing the line and
                    // without adding an error notice.
                    if ((this.YAxisMax() == -9999) && (this.YAxisMin() == -9999))
                    {
                        return;
                    }
                    bool isLog = this.IsLogScaleOn();
                    if (isSelfGraph)
                    {
                        DrawRightScale(g, parent.GetCanvasWidth(), isLog);
                    }
                    float yValPrev = 0;
                    float yScaleFactor = 0;
                    float yVal = 0;
                    // Drawing starts one grid spacing in from the left edge. Each row then moves
                    // one pixel to the right.
                    float xValPrev = parent.GetHorizontalGridSpacing();
                    // Drawing uses a copy of the shared pen, so any change made to it here leaves
                    // redPen untouched.
                    Pen linePen = (Pen)redPen.Clone();
                    // The seed row comes from startPosition, so it must be a valid index into the
                    // filtered list. A bad index throws from the list indexer, and the general
                    // handler below catches it.
                    yVal = resultToDraw[startPosition].outputValue;
                    float xScaleFactor = 0;
                    int defaultNonVisibleBars = resultToDraw[0].barIndex;
                    if (graphData.visibleBars == 0)
                    {
                        defaultNonVisibleBars = resultToDraw[0].barIndex;
                    }
                    else
                    {
                        if (graphData.visibleBars < defaultNonVisibleBars)
                            defaultNonVisibleBars = defaultNonVisibleBars - graphData.visibleBars;
                        else
                            defaultNonVisibleBars = 0;
                    }
                    if (isLog)
                    {
                        float yAxisMin = this.YAxisMin();
                        float yAxisMax = this.YAxisMax();
                        // Example: a client width of 500, a label width of 100 and bounds of 0 to
                        // 400 give a factor of 1. So a value of 150 on a pane with top 0 and
                        // height 200 lands at y = 200 - 150 = 50.
                        xScaleFactor = (this.ClientRectangle().Width - this.recClientAreaLabel.Width) / (yAxisMax - yAxisMin);
                        yVal = (float)Math.Log(yVal);
                        // A value equal to the minimum maps straight to the bottom edge, top +
                        // height. Larger values rise by their distance from the minimum times the
                        // factor.
                        yScaleFactor = this.ClientRectangle().Top + this.ClientRectangle().Height - (yVal - yAxisMin == 0 ? 0 : (yVal - yAxisMin) * xScaleFactor);
                        // The log branch skips the first row, and each segment joins the previous
                        // y to the log-scaled value of the next row.
                        resultToDraw.Skip(1).ToList().ForEach(res =>
                        {
                            float value = (float)Math.Log(res.outputValue);
                            float currentY = this.ClientRectangle().Top + this.ClientRectangle().Height - (value - yAxisMin == 0 ? 0 : (value - yAxisMin) * xScaleFactor);
                            g.DrawLine(linePen, (int)xValPrev, (int)yScaleFactor, (int)(xValPrev + 1), (int)currentY);
                            xValPrev = xValPrev + 1;
                            yScaleFactor = currentY;
                            yValPrev = value;
                        });
                    }
                    else
                    {
                        xScaleFactor = (this.ClientRectangle().Width - recClientAreaLabel.Width) / (this.YAxisMax() - this.YAxisMin());
                        yScaleFactor = this.ClientRectangle().Top + this.ClientRectangle().Height - (yVal - this.YAxisMin() == 0 ? 0 : (yVal - this.YAxisMin()) * xScaleFactor);
                        defaultNonVisibleBars++;
                        // Unlike the log branch, this loop includes row 0. So the first segment
                        // runs from the startPosition seed to row 0, and it is flat when
                        // startPosition is 0.
                        resultToDraw.ToList().ForEach(res =>
                        {
                            float currentY = this.ClientRectangle().Top + this.ClientRectangle().Height - (res.outputValue - this.YAxisMin() == 0 ? 0 : (res.outputValue - this.YAxisMin()) * xScaleFactor);
                            g.DrawLine(linePen, (int)xValPrev, (int)yScaleFactor, (int)(xValPrev + 1), (int)currentY);
                            xValPrev = xValPrev + 1;
                            yScaleFactor = currentY;
                            yValPrev = res.outputValue;
                            defaultNonVisibleBars++;
                        });
                    }
                    linePen.Dispose();
                }
            }
            catch (IndexOutOfRangeException ex)
            {
                // The error text carries the message and the stack trace, so the report shows
                // where drawing failed without the exception leaving the paint path.
                GeneralEvents.Reference.RaiseError(this, ex.Message + Environment.NewLine + ex.StackTrace);
            }
            catch (System.InvalidCastException ex)
            {
                GeneralEvents.Reference.RaiseError(this, ex.Message + Environment.NewLine + ex.StackTrace);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseError(this, ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Draws the "MACD" rows as vertical bars that rise from the pane's bottom edge, one pixel
        /// apart.
        /// </summary>
        private void drawHistoryIndicator(Graphics g)
        {

            try
            {
                // The cast happens before the visibility check, so a study object of the wrong
                // type is reported even when the pane is hidden.
                Dictionary<string, List<ResultData>> results = ((IStudy)graphData.studyObject).resultData;

                if (!isVisible) return;
                DrawLeftScale(g);
                if ((this.YAxisMax() == -9999) && (this.YAxisMin() == -9999))
                {
                    return;
                }
                if (isSelfGraph)
                {
                    DrawRightScale(g, false);
                }
                float xValPrev = parent.GetHorizontalGridSpacing();
                float yValPrev = 0;
                int barStep = 1;
                // The minimum is forced to zero after the -9999 check, so bars are measured from
                // zero. Because the bound is stored, later YAxisMin calls also return 0.
                SetYAxisMin(0f);
                float xScaleFactor = (this.ClientRectangle().Width - recClientAreaLabel.Width) / (this.YAxisMax() - this.YAxisMin());
                // The rows come from the "MACD" key and are filtered to the "MACD" output name. A
                // missing key throws, and the general handler catches it.
                List<ResultData> resultToDraw = results["MACD"].ToList().Where(title => title.outputName == "MACD").ToList();
                if (resultToDraw.Count == 0 || resultToDraw.Count(res => res.outputValue == 0) == resultToDraw.Count)
                {
                    AddError(g, "Data is null");
                }
                else if (resultToDraw.Count > 0)
                {
                    resultToDraw.ToList().ForEach(res =>
                    {
                        float baseY = this.ClientRectangle().Top + this.ClientRectangle().Height;
                        // Example: with a base of 300 and a factor of 0.5, a value of 40 gives
                        // valueY = 280, a bar 20 pixels tall. A negative value gives a bar that
                        // extends below the base.
                        float valueY = baseY - (res.outputValue - this.YAxisMin()) * xScaleFactor;
                        g.DrawLine(redPen, (int)xValPrev, (int)baseY, (int)xValPrev, (int)valueY);
                        xValPrev = xValPrev + barStep;
                        yValPrev = res.outputValue;
                    });
                }
            }
            catch (System.InvalidCastException ex)
            {
                GeneralEvents.Reference.RaiseError(this, ex.Message + Environment.NewLine + ex.StackTrace);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseError(this, ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Draws the "Signal" rows as a line whose segments are two pixels wide. When the pane is
        /// not its own graph, it borrows its bounds from the "Main" graph.
        /// </summary>
        private void drawSignalIndicator(Graphics g)
        {
            try
            {
                Dictionary<string, List<ResultData>> results = ((IStudy)graphData.studyObject).resultData;

                if (!isVisible) return;
                DrawLeftScale(g);
                if (isSelfGraph)
                {
                    DrawRightScale(g, false, false);
                }
                else
                {
                    // The "Main" entry must exist in the parent's container, otherwise the lookup
                    // throws and the error is reported instead of drawn.
                    GraphDesigner mainGraph = parent.graphInstContainer["Main"];
                    SetYAxisMin(mainGraph.YAxisMin());
                    SetYAxisMax(mainGraph.YAxisMax());
                    DrawRightScale(g, false);
                }
                float xValPrev = parent.GetHorizontalGridSpacing();
                float yValPrev = 0;
                int barStep = 2;
                // Setting the minimum to zero here overrides the bound copied from the main graph.
                // The right scale above was drawn with the copied bounds, while the line below
                // uses zero as its floor.
                SetYAxisMin(0f);
                float xScaleFactor = (this.ClientRectangle().Width - recClientAreaLabel.Width) / (this.YAxisMax() - this.YAxisMin());
                // Only null rows are dropped. Unlike the MACD bars, rows are not filtered by
                // output name.
                List<ResultData> resultToDraw = results["Signal"].ToList().Where(res => res != null).ToList();
                if (resultToDraw.Count == 0 || resultToDraw.Count(res => res.outputValue == 0) == resultToDraw.Count)
                {
                    AddError(g, "Data is null");
                }
                else if (resultToDraw.Count > 0)
                {
                    // yValPrev starts at the first result, so the first segment runs from it to the
                    // second result.
                    yValPrev = resultToDraw[0].outputValue;
                    resultToDraw.Skip(1).ToList().ForEach(res =>
                    {
                        float baseY = this.ClientRectangle().Top + this.ClientRectangle().Height;
                        // Example: with a base of 300, a factor of 2 and a previous value of 10,
                        // prevY = 280. A current value of 15 gives currentY = 270, so the segment
                        // rises 10 pixels over 2.
                        float prevY = baseY - (yValPrev - this.YAxisMin()) * xScaleFactor;
                        float currentY = baseY - (res.outputValue - this.YAxisMin()) * xScaleFactor;
                        g.DrawLine(redPen, (int)xValPrev, (int)prevY, (int)(xValPrev + barStep), (int)currentY);
                        xValPrev = xValPrev + barStep;
                        yValPrev = res.outputValue;
                    });
                }
            }
            catch (System.InvalidCastException ex)
            {
                GeneralEvents.Reference.RaiseError(this, ex.Message + Environment.NewLine + ex.StackTrace);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseError(this, ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Draws the "Average" rows in the same two-pixel-step line style as the Signal output. It
        /// uses the same bound borrowing and the same reset of the minimum to zero.
        /// </summary>
        private void drawAverageIndicator(Graphics g)
        {
            try
            {
                Dictionary<string, List<ResultData>> results = ((IStudy)graphData.studyObject).resultData;

                if (!isVisible) return;
                DrawLeftScale(g);
                if (isSelfGraph)
                {
                    DrawRightScale(g, false);
                }
                else
                {
                    GraphDesigner mainGraph = parent.graphInstContainer["Main"];
                    SetYAxisMin(mainGraph.YAxisMin());
                    SetYAxisMax(mainGraph.YAxisMax());
                    DrawRightScale(g, false);
                }
                float xValPrev = parent.GetHorizontalGridSpacing();
                float yValPrev = 0;
                int barStep = 2;
                SetYAxisMin(0f);
                float xScaleFactor = (this.ClientRectangle().Width - recClientAreaLabel.Width) / (this.YAxisMax() - this.YAxisMin());
                List<ResultData> resultToDraw = results["Average"].ToList().Where(res => res != null).ToList();
                if (resultToDraw.Count == 0 || resultToDraw.Count(res => res.outputValue == 0) == resultToDraw.Count)
                {
                    AddError(g, "Data is null");
                }
                else if (resultToDraw.Count > 0)
                {
                    yValPrev = resultToDraw[0].outputValue;
                    // The first row only seeds yValPrev, so n rows give n - 1 segments and a
                    // single row draws nothing.
                    resultToDraw.Skip(1).ToList().ForEach(res =>
                    {
                        float baseY = this.ClientRectangle().Top + this.ClientRectangle().Height;
                        float prevY = baseY - (yValPrev - this.YAxisMin()) * xScaleFactor;
                        float currentY = baseY - (res.outputValue - this.YAxisMin()) * xScaleFactor;
                        g.DrawLine(redPen, (int)xValPrev, (int)prevY, (int)(xValPrev + barStep), (int)currentY);
                        xValPrev = xValPrev + barStep;
                        yValPrev = res.outputValue;
                    });
                }
            }
            catch (System.InvalidCastException ex)
            {
                GeneralEvents.Reference.RaiseError(this, ex.Message + Environment.NewLine + ex.StackTrace);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseError(this, ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Draws the rows stored under the study's name as a stepped line: each row adds a
        /// horizontal run at the previous level, then a vertical jump to the new level.
        /// </summary>
        private void drawCandleIndicator(Graphics g)
        {
            try
            {
                IStudy study = (IStudy)graphData.studyObject;
                Dictionary<string, List<ResultData>> results = study.resultData;
                List<ResultData> resultToDraw = results[study.studyName].ToList().Where(res => res != null).ToList();
                // This check runs before any scale is drawn, so an empty or all-zero series shows
                // only the error notice.
                if (resultToDraw.Count == 0 || resultToDraw.Count(res => res.outputValue == 0) == resultToDraw.Count)
                {
                    AddError(g, "Data is null");
                }
                else if (resultToDraw.Count > 0)
                {
                    DrawLeftScale(g);
                    if ((this.YAxisMax() == -9999) && (this.YAxisMin() == -9999))
                    {
                        return;
                    }
                    bool isLog = this.IsLogScaleOn();
                    if (isSelfGraph)
                    {
                        DrawRightScale(g, parent.GetCanvasWidth(), isLog);
                    }
                    float yScaleFactorFX = 0;
                    float dataValue = 0;
                    float xValPrev = parent.GetHorizontalGridSpacing();
                    dataValue = resultToDraw[startPosition].outputValue;
                    // The factor is computed from the linear bounds first, and the seed row for
                    // startPosition is placed on the linear scale; log mode places it again below.
                    float xScaleFactorFX = (this.ClientRectangle().Width - recClientAreaLabel.Width) / (this.YAxisMax() - this.YAxisMin());
                    yScaleFactorFX = this.ClientRectangle().Top + this.ClientRectangle().Height - (dataValue - this.YAxisMin() == 0 ? 0 : (dataValue - this.YAxisMin()) * xScaleFactorFX);
                    int barStep = 1;
                    if (isLog)
                    {
                        float yAxisMin = this.YAxisMin();
                        float yAxisMax = this.YAxisMax();
                        xScaleFactorFX = (this.ClientRectangle().Width - recClientAreaLabel.Width) / (yAxisMax - yAxisMin);
                        // Only the seed is log-scaled here. The factor is recomputed from the same
                        // bounds, so it equals the linear one.
                        dataValue = (float)Math.Log(dataValue);
                        yScaleFactorFX = this.ClientRectangle().Top + this.ClientRectangle().Height - (dataValue - yAxisMin == 0 ? 0 : (dataValue - yAxisMin) * xScaleFactorFX);
                        resultToDraw.Skip(1).ToList().ForEach(x =>
                        {
                            float value = (float)Math.Log(x.outputValue);
                            float currentY = this.ClientRectangle().Top + this.ClientRectangle().Height - (value - yAxisMin == 0 ? 0 : (value - yAxisMin) * xScaleFactorFX);
                            // Example: a previous y of 120, a current y of 100 and xValPrev of 40
                            // give a line from (40,120) to (41,120), then a line from (41,120) to
                            // (41,100).
                            g.DrawLine(redPen, (int)xValPrev, (int)yScaleFactorFX, (int)(xValPrev + barStep), (int)yScaleFactorFX);
                            g.DrawLine(redPen, (int)(xValPrev + barStep), (int)yScaleFactorFX, (int)(xValPrev + barStep), (int)currentY);
                            xValPrev = xValPrev + barStep;
                            yScaleFactorFX = currentY;
                            dataValue = value;
                        });
                    }
                    else
                    {
                        resultToDraw.Skip(1).ToList().ForEach(x =>
                        {
                            float currentY = this.ClientRectangle().Top + this.ClientRectangle().Height - (x.outputValue - this.YAxisMin() == 0 ? 0 : (x.outputValue - this.YAxisMin()) * xScaleFactorFX);
                            g.DrawLine(redPen, (int)xValPrev, (int)yScaleFactorFX, (int)(xValPrev + barStep), (int)yScaleFactorFX);
                            g.DrawLine(redPen, (int)(xValPrev + barStep), (int)yScaleFactorFX, (int)(xValPrev + barStep), (int)currentY);
                            xValPrev = xValPrev + barStep;
                            yScaleFactorFX = currentY;
                            dataValue = x.outputValue;
                        });
                    }
                    if (isSelfGraph)
                    {
                        // The last-value marker is drawn after the line, so it sits on top of it,
                        // and it appears only on a pane that is its own graph.
                        DrawLastValueMarker(g, isLog);
                    }
                }
            }
            catch (IndexOutOfRangeException ex)
            {
                GeneralEvents.Reference.RaiseError(this, ex.Message + Environment.NewLine + ex.StackTrace);
            }
            catch (System.InvalidCastException ex)
            {
                GeneralEvents.Reference.RaiseError(this, ex.Message + Environment.NewLine + ex.StackTrace);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseError(this, ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }
    }
}
