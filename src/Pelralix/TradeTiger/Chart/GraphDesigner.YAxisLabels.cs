/*
 * Draws the right-hand price axis of a chart pane and fits a study's value range to the visible
 * bars. drawYAxisLabel turns the current YMin/YMax into evenly spaced ticks, optionally on a log10
 * scale, and draws tick text, tick marks, dashed grid lines, a unit tag for large values and a
 * highlighted tag for the latest close. drawYAxisLabelForPR does the same tick work for
 * price-relative data, with fractional steps and no last-value tag. SetMinMaxStudies rewrites
 * YMin/YMax from a study's plot values, so it is meant to run before the axis is drawn, since both
 * draw methods read those fields. Errors in each method are logged through GeneralEvents rather
 * than rethrown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphDesigner : IDisposable
    {
        /// <summary>
        /// Maps a value v to the pixel row ClientArea.Y + recClientArea.Height - (v - min) *
        /// pixels-per-unit, so min sits at the bottom and max near the top. Only the designer
        /// registered under the base graph name draws tick text and the last-close tag, while every
        /// designer draws tick marks and, when isHoriLine is set, full-width grid lines. Any NaN or
        /// infinite position ends the call early, skipping the rest, but the finally block still
        /// disposes the pens and brushes created here.
        /// </summary>
        public void drawYAxisLabel(Graphics dc, bool isHoriLine, bool isLogScaleReq)
        {
            Pen modesPen = null;
            Brush modesFontBrush = null;
            SolidBrush brsFontLabel = null;
            SolidBrush brsFontLabelUp = null;
            SolidBrush brsFontLabelDown = null;
            try
            {
                // A graph named "Information" gets no axis at all.
                if (name == "Information")
                    return;
                string parentName = parent.BaseGraph;
                // Allows one label per 50 pixels of pane height, never fewer than one; a 400 px
                // pane gives 8.
                float numStepYLbl = (float)Math.Max(1.0, recClientArea.Height / 50.0);
                // The step is rounded up to a whole unit and is at least 1. With YMin 20, YMax 100
                // and 8 labels, the step is ceil(80 / 8) = 10.
                float nModesYStepLbl = (float)Math.Max(1.0, Math.Ceiling((YMax - YMin) / numStepYLbl));
                float StepFactor = (float)1.0;
                // Up to 18 decimal places with thousands separators, so small indicator values are
                // not cut off.
                string yLabelFormat = "#,##0.##################";
                // The currency flag is recomputed on every draw from the base graph's symbol, and
                // setting it limits labels to two decimals.
                if (parent.GraphsTemplate[parent.BaseGraph].Indicator.GraphSymbol == "RELIANCE" || parent.GraphsTemplate[parent.BaseGraph].Indicator.GraphSymbol == "USDINR")
                {
                    parent.iscurrency = true;
                }
                else
                {
                    parent.iscurrency = false;
                }
                if(parent.iscurrency)
                    yLabelFormat = "#,##0.##";

                // Grid lines use a dash pattern of 2 pixels drawn and 2 skipped. The aay brush is
                // replaced on each call.
                modesPen = new Pen(GlobalChartSettings.GraphColor.YAxisText);
                aay = new SolidBrush(GlobalChartSettings.chartSettingValues.YAxisText);
                modesPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                modesPen.DashPattern = new float[] { 2, 2 };
                float min = 0;
                float max = 0;

                // On a log scale min and max become log10 values, so y_pix_spp below is in pixels
                // per decade rather than per price unit.
                if(isLogScaleReq)
                {
                    // A logarithm needs a positive argument, so a minimum of zero or below is
                    // clamped to 0.01. YMax is not clamped.
                    double minValue = 0.01;
                    if(YMin <= 0)
                    {
                         minValue = 0.01;
                    }
                    else
                        minValue = YMin;
                    
                    min = (float)Math.Log10(minValue);
                    max = (float)Math.Log10(YMax);
                }
                else
                {
                    min = YMin ;
                    max = YMax ;
                }

                // Pixels per unit of value. The label strip height is taken off so the top tick
                // stays clear of it. A zero span gives an infinite or NaN result, which the NaN
                // checks further down catch.
                float y_pix_spp = (recClientArea.Height - recClientAreaLabel.Height) / (max - min);

                fontLabel = new Font(GlobalChartSettings.GraphColor.YAxisFont, GlobalChartSettings.GraphColor.YAxisFontSize, GlobalChartSettings.GraphColor.YAxisFontStyle);

                // Tick values run over whole numbers from floor(YMin) to ceil(YMax), regardless of
                // log scale.
                float numModesYLabelMin = (float)Math.Floor(YMin);
                float numModesYLabelMax = (float)Math.Ceiling(YMax);
               
                // Large axes show labels divided by 10,000,000 or 100,000, with a matching unit
                // tag drawn later; a tick at 2,500,000 with factor 100,000 reads "25".
                if (numModesYLabelMax >= 10000000)
                {
                    StepFactor = 10000000;
                }
                else if (numModesYLabelMax >= 100000)
                {
                    StepFactor = 100000;
                }
                float factor = StepFactor;
                string strModesLabel;
                // This holds only when floor(YMin) is at least ceil(YMax), for example YMin = YMax
                // = 5. Then a single label is drawn at max, placed at the bottom when the span is
                // zero.
                if (numModesYLabelMin >= numModesYLabelMax)
                {
                    float nJustModeYLast = max;
                    float modeLastYPos = parent.ClientArea.Y + recClientArea.Height - ((nJustModeYLast - min == 0 ? 0 : (nJustModeYLast - min) * y_pix_spp));
                    // Zero and negative values are wrapped in dashes, so 0 reads "-0-".
                    if (nJustModeYLast > 0)
                    {
                        strModesLabel = nJustModeYLast.ToString(yLabelFormat);
                    }
                    else
                    {
                        strModesLabel = "-" + nJustModeYLast.ToString(yLabelFormat) + "-";
                    }
                    if (float.IsNaN(modeLastYPos))
                        return;
                    dc.DrawString(strModesLabel, fontLabel, aay, parent.Size.Width, modeLastYPos - 8);
                    dc.DrawLine(aaz, parent.Size.Width - 2, modeLastYPos, parent.Size.Width + 2, modeLastYPos);
                    if (isHoriLine)
                    {
                        dc.DrawLine(modesPen, 0, modeLastYPos, parent.Size.Width, modeLastYPos);
                    }

                }
                float nTempMin;
                brsFontLabel = new SolidBrush(GlobalChartSettings.GraphColor.YAxisText);
                modesFontBrush = new SolidBrush(GlobalChartSettings.GraphColor.YAxisUpText);

                // With more than one label slot, the first tick is one step above the floored
                // minimum, so the bottom edge gets no label; with the example above the ticks are
                // 30, 40, ..., 100.
                for (float ModesLiteral = (numStepYLbl > 1.0) ? (numModesYLabelMin + nModesYStepLbl) : numModesYLabelMin; ModesLiteral <= numModesYLabelMax; ModesLiteral += nModesYStepLbl)
                {
                    // The position uses the log of the tick on a log scale, while the text below
                    // still shows the tick's plain value.
                    if (!(isLogScaleReq))
                        nTempMin = ModesLiteral;
                    else
                    {
                        double ydoubleVal = Math.Log10(ModesLiteral);
                        nTempMin = (float)ydoubleVal;
                    }
                    float modesYPos = parent.ClientArea.Y + recClientArea.Height - (nTempMin - min) * y_pix_spp;
                    // nTempMin is reused. From here on it holds the scaled value used for the
                    // text, not the position.
                    nTempMin = ModesLiteral / factor;
                    if (nTempMin > 0)
                    {
                        strModesLabel = nTempMin.ToString(yLabelFormat);
                    }
                    else
                    {
                        strModesLabel = "-" + nTempMin.ToString(yLabelFormat) + "-";
                    }
                    // For the Close graph, when any graph other than "Price" shares the container,
                    // labels become percent change from the close at the first visible record.
                    // With a start close of 200, a tick at 250 reads "25.00%" and one at 150 reads
                    // "(-25.00)%".
                    if(name == "Close")
                    {
                        {
                            var pbase = this.parent;
                            // With no data there is nothing to measure returns against, so drawing
                            // stops here for this and every later tick.
                            if (pbase == null || pbase.OneVal == null || pbase.OneVal.Count == 0)
                                return;
                            
                            if (pbase.graphInstContainer.Count(x => x.Key != "Price") > 0)
                            {
                                float temp = (float)(pbase.OneVal[pbase.graphData.StartRecord].CLOSE);
                                float yearlyreturns = (nTempMin - temp) / temp * 100;
                                if (!pbase.iscurrency)
                                    strModesLabel = yearlyreturns < 0 ? "(" + yearlyreturns.ToString("F02") + ")%" : yearlyreturns.ToString("F02") + "%";
                                else
                                    strModesLabel = yearlyreturns < 0 ? "(" + yearlyreturns.ToString("F02") + ")%" : yearlyreturns.ToString("F02") + "%";
                            }
                        }
                    }
                    
                    // A bad position stops the whole method, so the unit tag and last-close tag
                    // are skipped as well.
                    if (float.IsNaN(modesYPos) || float.IsInfinity(modesYPos))
                        return;

                    if (this == this.parent.graphInstContainer[parentName])
                    {
                        dc.DrawString(strModesLabel, fontLabel, aay, parent.Size.Width, modesYPos - 8);
                    }
                    dc.DrawLine(aaz, parent.Size.Width - 2, modesYPos, parent.Size.Width + 2, modesYPos);
                    if (isHoriLine)
                    {
                        dc.DrawLine(modesPen, 0, modesYPos, parent.Size.Width, modesYPos);
                    }
                    // Keeps the text of the last tick drawn in this pass.
                    YaxisLabel = strModesLabel;
                }

                // The unit tag sits at the top of the pane, two font heights left of the pane's
                // right edge.
                if (StepFactor == 10000000) //10Million
                {
                    float yPos = parent.ClientArea.Y;
                    dc.DrawString("10Mn", fontLabel, aay, parent.Size.Width - 2 * fontLabel.Height, yPos);
                }
                else if (StepFactor == 100000)
                {
                    float yPos = parent.ClientArea.Y;
                    dc.DrawString("100K", fontLabel, aay, parent.Size.Width - 2 * fontLabel.Height, yPos);
                }

                // The tag for the latest close uses the last OneVal record, whichever bars are
                // visible.
                if (!(parent == null || parent.OneVal == null || parent.OneVal.Count == 0))
                {
                    float ylastdatavalue = (float)(parent.OneVal.Last().CLOSE);
                    string strModesLabelLast = ylastdatavalue.ToString(yLabelFormat);
                    SizeF sizeYTextWidth;
                    sizeYTextWidth = dc.MeasureString(strModesLabelLast, fontLabel);
                    // The measured width is narrowed by 5 px before the tag rectangles are sized
                    // from it.
                    sizeYTextWidth.Width = sizeYTextWidth.Width - 5;
                    float ymaxLabelPos = parent.Size.Width;
                    // Each coordinate is rounded to a whole pixel through a "0" format string
                    // before the Rectangle is built.
                    int nRectLeft = Convert.ToInt32((ymaxLabelPos).ToString("0"));
                    int nRectTop = Convert.ToInt32((recClientArea.Height).ToString("0"));
                    int nRectRight = Convert.ToInt32((sizeYTextWidth.Width + 2).ToString("0"));
                    int nRectBottom = Convert.ToInt32((sizeYTextWidth.Height).ToString("0"));
                    // RectLabel sits at the bottom of the pane and RectLabel1 at the parent's
                    // ZeroLine row. RectLabel2 is set later at the close's own row.
                    Rectangle RectLabel = new Rectangle(nRectLeft, nRectTop, nRectRight, nRectBottom);
                    int nRectLeft1 = Convert.ToInt32((ymaxLabelPos).ToString("0"));
                    int nRectTop1 = Convert.ToInt32((parent.ZeroLine).ToString("0"));
                    int nRectRight1 = Convert.ToInt32((sizeYTextWidth.Width + 2).ToString("0"));
                    int nRectBottom1 = Convert.ToInt32((sizeYTextWidth.Height).ToString("0"));
                    Rectangle RectLabel1 = new Rectangle(nRectLeft1, nRectTop1, nRectRight1, nRectBottom1);
                    Rectangle RectLabel2 = new Rectangle();

                    if (this == this.parent.graphInstContainer[parentName])
                    {
                        float ydatavalue = 0;
                        if (!(isLogScaleReq))
                            ydatavalue = ylastdatavalue;
                        else
                        {
                            double ydoubleVal = Math.Log10(parent.OneVal.Last().CLOSE);
                            ydatavalue = (float)ydoubleVal;
                        }
                        // The close's pixel row uses the same mapping as the ticks, including
                        // log10 on a log scale.
                        float ynowY = this.parent.ClientArea.Y + recClientArea.Height - (ydatavalue - min) * y_pix_spp;
                        float ymaxY = this.parent.graphInstContainer[parentName].GraphMax;
                        float yminY = this.parent.graphInstContainer[parentName].GraphMin;
                        if (float.IsNaN(ynowY))
                        {
                            return;
                        }
                        RectLabel2 = new Rectangle(Convert.ToInt32((ymaxLabelPos).ToString("0")), (int)(ynowY - 8), (int)(sizeYTextWidth.Width + 2), (int)(sizeYTextWidth.Height));
                        // A close below the base graph's GraphMin is pinned to the bottom, and one
                        // above GraphMax to the ZeroLine row, so the tag stays in the pane.
                        // Otherwise it is drawn at its own height, 8 px above the row so the text
                        // centres on it.
                        if (ylastdatavalue < yminY)
                        {
                            dc.FillRectangle(brsFontLabel, RectLabel);
                            dc.DrawString(ylastdatavalue.ToString(yLabelFormat), fontLabel, modesFontBrush, parent.Size.Width, recClientArea.Height);
                        }
                        else if (ylastdatavalue > ymaxY)
                        {
                            dc.FillRectangle(brsFontLabel, RectLabel1);
                            dc.DrawString(ylastdatavalue.ToString(yLabelFormat), fontLabel, modesFontBrush, parent.Size.Width, parent.ZeroLine);
                        }
                        else
                        {
                            dc.FillRectangle(brsFontLabel, RectLabel2);
                            dc.DrawString(ylastdatavalue.ToString(yLabelFormat), fontLabel, modesFontBrush, parent.Size.Width, ynowY - 8);
                        }
                    }
                    // Heikin-Ashi charts get a second tag for the last ChartBaseData close, with
                    // aqua fill and orange-red text. It reuses the rectangles built above and the
                    // same three placement cases.
                    if (!(parent.OneVal == null || parent.ChartBaseData.Count == 0))
                    {
                        float close = (float)(parent.ChartBaseData.Last().CLOSE);
                        sizeYTextWidth.Width = sizeYTextWidth.Width - 5;
                        if (this.parent.graphInstContainer[parentName].PlotStyle == WinFormChartConstant.GraphType.HeikinAshi)
                        {
                            float gmaxY = this.parent.graphInstContainer[parentName].GraphMax;
                            float gminY = this.parent.graphInstContainer[parentName].GraphMin;
                            brsFontLabelUp = new SolidBrush(Color.Aqua);
                            brsFontLabelDown = new SolidBrush(Color.OrangeRed);
                            if (close < gminY)
                            {
                                dc.FillRectangle(brsFontLabelUp, RectLabel);
                                dc.DrawString(close.ToString(yLabelFormat), fontLabel, brsFontLabelDown, parent.Size.Width, recClientArea.Height);
                            }
                            else if (close > gmaxY)
                            {
                                dc.FillRectangle(brsFontLabelUp, RectLabel1);
                                dc.DrawString(close.ToString(yLabelFormat), fontLabel, brsFontLabelDown, parent.Size.Width, parent.ZeroLine);
                            }
                            else
                            {
                                RectLabel2.Height = RectLabel2.Height+18;
                                dc.FillRectangle(brsFontLabelUp, RectLabel2);
                                dc.DrawString(close.ToString(yLabelFormat), fontLabel, brsFontLabelDown, parent.Size.Width, RectLabel2.Height        );
                            }
                        }
                    }
                }
                return;
            }
            catch (Exception ex)
            {
                // Exceptions are logged with message and stack trace and not rethrown, so a failed
                // axis leaves the rest of the chart paint running.
                GeneralEvents.Reference.OnLogEntryRequest(this, "GraphDesigner : drawYAxisLabel() : error occurring " + ex.Message + "," + ex.StackTrace);
            }
            finally
            {
                // Each resource is disposed only if the method got far enough to create it.
                if(modesPen != null)
                    modesPen.Dispose();
                if (brsFontLabelUp != null)
                    brsFontLabelUp.Dispose();
                if (brsFontLabelDown != null)
                    brsFontLabelDown.Dispose();
                if (brsFontLabel != null)
                    brsFontLabel.Dispose();
                if (modesFontBrush != null)
                    modesFontBrush.Dispose();
            }
        }

        /// <summary>
        /// Draws axis ticks for price-relative data, and only when parent.PriceRelVal is set.
        /// Unlike drawYAxisLabel, ticks start at YMin itself and the step is the raw span divided
        /// by the label count, so ticks can be fractional. There is no last-value tag, and labels
        /// always use two decimals. On a log scale YMin and YMax are used as they are, so both must
        /// be positive.
        /// </summary>
        public void drawYAxisLabelForPR(Graphics dc, bool isHoriLine, bool isLogScaleReq)
        {
            Pen modesPen = null;
            try
            {
                if (parent.PriceRelVal != null)
                {
                    float numStepYLbl = (float)Math.Max(1.0, recClientArea.Height / 50.0);
                    // No rounding here: a 300 px pane (6 labels) over 0.8 to 1.4 gives a step of
                    // 0.1.
                    float nModesYStepLbl = (float)((YMax - YMin) / numStepYLbl);
                    float StepFactor = (float)1.0;
                    string yLabelFormat = "#,##0.##";
                    // Grid lines here are a fixed light grey, 1 px wide, dashed 2 on and 2 off,
                    // and not taken from the chart settings.
                    modesPen = new Pen(Color.FromArgb(192, 192, 192), 1);
                    modesPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    modesPen.DashPattern = new float[] { 2, 2 };
                    float min;
                    if(!(isLogScaleReq))
                        min = YMin;
                    else
                    {
                        double ydoubleVal = Math.Log10(YMin);
                        min = (float)ydoubleVal;
                    }                    
                    float max;
                    if (!(isLogScaleReq))
                        max = YMax;
                    else
                    {
                        double ydoubleVal = Math.Log10(YMax);
                        max = (float)ydoubleVal;
                    }                     
                    float y_pix_spp = (recClientArea.Height - recClientAreaLabel.Height) / (max - min);

                    float numModesYLabelMin = YMin;
                    float numModesYLabelMax = YMax;
                    if (numModesYLabelMax >= 10000000)
                    {
                        StepFactor = 10000000;
                    }
                    else if (numModesYLabelMax >= 100000)
                    {
                        StepFactor = 100000;
                    }
                    float factor = StepFactor;
                    // When the range is empty or inverted, only a tick mark and an optional grid
                    // line are drawn at max.
                    if (numModesYLabelMin >= numModesYLabelMax)
                    {
                        float nJustModeYLast = max;
                        float modeLastYPos = parent.ClientArea.Y + recClientArea.Height - ((nJustModeYLast - min == 0 ? 0 : (nJustModeYLast - min) * y_pix_spp));
                        string strModesLabel;
                        if (nJustModeYLast > 0)
                        {
                            strModesLabel = nJustModeYLast.ToString(yLabelFormat);
                        }
                        else
                        {
                            strModesLabel = "-" + nJustModeYLast.ToString(yLabelFormat) + "-";
                        }
                        dc.DrawLine(aaz, parent.Size.Width - 2, modeLastYPos, parent.Size.Width + 2, modeLastYPos);
                        if (isHoriLine)
                        {
                            dc.DrawLine(modesPen, 0, modeLastYPos, parent.Size.Width, modeLastYPos);
                        }
                    }
                    for (float ModesLiteral = numModesYLabelMin; ModesLiteral <= numModesYLabelMax; ModesLiteral += nModesYStepLbl)
                    {
                        // A zero span gives a zero step, which would never advance the loop, so it
                        // is left at once.
                        if (numModesYLabelMin == numModesYLabelMax && nModesYStepLbl == 0)
                            break;
                        // A tick is drawn only if one more step still fits under YMax, so the
                        // topmost tick of the range gets no mark or label.
                        if ((ModesLiteral + nModesYStepLbl) <= numModesYLabelMax)
                        {
                            float ymin;
                            if (!(isLogScaleReq))
                                ymin = ModesLiteral;
                            else
                            {
                                double ydoubleVal = Math.Log10(ModesLiteral);
                                ymin = (float)ydoubleVal;
                            }
                            float modesYPos = parent.ClientArea.Y + recClientArea.Height - (ymin - min) * y_pix_spp;
                            ymin = ModesLiteral / factor;
                            string strModesLabel;
                            if (ymin > 0)
                            {
                                strModesLabel = ymin.ToString(yLabelFormat);
                            }
                            else
                            {
                                strModesLabel = "-" + ymin.ToString(yLabelFormat) + "-";
                            }
                            // The scaled tick value is compared with the unscaled YMin, and
                            // the label is drawn only above it. The grid line is drawn either way.
                            if (ymin > YMin) //Chart Minimum Level
                            {
                                dc.DrawString(strModesLabel, fontLabel, aay, parent.Size.Width, modesYPos - 8);
                                dc.DrawLine(aaz, parent.Size.Width - 2, modesYPos, parent.Size.Width + 2, modesYPos);
                            }
                            if (isHoriLine)
                            {
                                dc.DrawLine(modesPen, 0, modesYPos, parent.Size.Width, modesYPos);
                            }
                        }
                    }
                    // Same unit tag as in drawYAxisLabel, chosen from the unscaled YMax.
                    if (StepFactor == 10000000) //10 Million
                    {
                        float yPos = parent.ClientArea.Y;
                        dc.DrawString("10Mn", fontLabel, aay, parent.Size.Width - 2 * fontLabel.Height, yPos);
                    }
                    else if (StepFactor == 100000)
                    {
                        float yPos = parent.ClientArea.Y;
                        dc.DrawString("100K", fontLabel, aay, parent.Size.Width - 2 * fontLabel.Height, yPos);
                    }
                }
                return;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogEntryRequest(this, "GraphDesigner : drawYAxisLabelForPR() : error occurring " + ex.Message + "," + ex.StackTrace);
            }
            finally
            {
                if (modesPen != null)
                    modesPen.Dispose();
            }
        }

        #region Helper Fns
        /// <summary>
        /// Widens YMax to take in a and returns the new maximum. It never shrinks the range.
        /// </summary>
        public float GetMax(float a)
        {
            if (a > YMax)
                YMax = a;
            return YMax;
        }
        /// <summary>
        /// Widens YMin to take in a and returns the new minimum.
        /// </summary>
        public float GetMin(float a)
        {
            if (a < YMin)
                YMin = a;
            return YMin;
        }
        #endregion

        /// <summary>
        /// Fits YMin and YMax to the study values across the visible bars, then adds
        /// headroom. When control is set and factor is not 1, the range is widened further by
        /// factor fifths of the span.
        /// </summary>
        public void SetMinMaxStudies(bool control, int factor, IStudy study = null)
        {
            // The visible window is the parent's StartRecord to EndRecord. Without an explicit
            // study, the study attached as TagDataChecking is used; if neither exists, only the
            // plot-style steps further down run.
            try
            {
                int nStartIndex = parent.graphData.StartRecord;
                int nEndIndex = parent.graphData.EndRecord;
                List<float> dat = new List<float>();
                if (study == null)
                    study = this.TagDataChecking as IStudy;
                if (study != null)
                {
                    if (study.Plots != null)
                    {
                        float min1 = YMin;
                        float max1 = YMax;
                        // A PSAR study is measured over the index span of its "P" plot, from the
                        // first point to the last, rather than over the visible window.
                        if (study.IndicatorType == Constants.StudyType.PSAR)
                        {
                            if (study.Plots["P"].Count > 0)
                                study.GetPlotsMinMax(study.Plots["P"][0].Index, study.Plots["P"][study.Plots["P"].Count - 1].Index, ref min1, ref max1);
                        }
                        else
                            study.GetPlotsMinMax(nStartIndex, nEndIndex, ref min1, ref max1);

                        // A bound equal to -9999 means no value was found and is left out of the
                        // range.
                        if (min1 != -9999)
                            dat.Add(min1);
                        if (max1 != -9999)
                            dat.Add(max1);
                        lock (dat)
                        {
                            if (dat.Count > 0)
                            {
                                var tempGraphMax = YMax;
                                var tempGraphMin = YMin;
                                YMin = dat.Min();
                                YMax = dat.Max();
                                // A flat study gets one unit above and below, so the span is never
                                // zero when the axis divides by it.
                                if (YMin == YMax)
                                {
                                    YMax = YMax + 1;
                                    YMin = YMin - 1;
                                }
                                // MACD gets 20% headroom on each side, others 1%. The extra
                                // widening uses the span taken before that padding. MACD over -2
                                // to 2 (span 4) becomes -2.8 to 2.8, and with control set and
                                // factor 2 it widens by another 1.6 to -4.4 to 4.4. Others over
                                // 100 to 200 become 99 to 201, and with factor 3 they reach 39 to
                                // 261.
                                if (study.IndicatorType == Constants.StudyType.MACD)
                                {
                                    var sub = YMax - YMin;
                                    YMax = YMax + sub * 0.2f;
                                    YMin = YMin - sub * 0.2f;
                                    if (control && factor != 1)
                                    {
                                        YMin = YMin - factor * sub / 5;
                                        YMax = YMax + factor * sub / 5;
                                    }
                                }
                                else
                                {
                                    var sub = YMax - YMin;
                                    YMax = YMax + sub * 0.01f;
                                    YMin = YMin - sub * 0.01f;
                                    if (control && factor != 1)
                                    {
                                        YMin = YMin - factor * sub / 5;
                                        YMax = YMax + factor * sub / 5;
                                    }
                                }
                                // Tells the parent when the fitted range differs from what it was
                                // before this call.
                                if (tempGraphMax != YMax || tempGraphMin != YMin)
                                {
                                    parent.IsStudyYMinYMaxChnaged = true;
                                }
                            }
                            else
                            {
                                // With no usable bounds, YMin and YMax stay as they were and
                                // GraphMax/GraphMin are set to the -9999 marker.
                                this.GraphMax = this.GraphMin = -9999;
                            }
                            dat.Clear();
                        }
                    }
                }
                // For Heikin-Ashi and Renko plots the study range is also passed on through
                // SetMinMax.
                if (PlotStyle == WinFormChartConstant.GraphType.HeikinAshi ||PlotStyle == WinFormChartConstant.GraphType.RenkoChart)
                {
                    SetMinMax(YMin,YMax);
                }
                if (PlotStyle == WinFormChartConstant.GraphType.PR || PlotStyle == WinFormChartConstant.GraphType.AveragePR)
                {
                    // For price-relative plots, only PriceRelVal entries whose index falls inside
                    // the visible window are gathered, and their lowest and highest closes are
                    // passed through GetY.
                    List<GraphDataItem> data = new List<GraphDataItem>();
                    if (parent.PriceRelVal != null)
                    {
                        if (parent.PriceRelVal.Count > 0)
                        {
                            for (int i = 0; i < parent.PriceRelVal.Count; i++)
                            {
                                if (i >= nStartIndex && i <= nEndIndex)
                                {
                                    data.Add(parent.PriceRelVal[i]);
                                }
                            }
                            if (data.Count > 0)
                            {
                                float one_val = data.Min(x=>(float)x.CLOSE);
                                float zero_val = data.Max(x=>(float)x.CLOSE);
                                float minpcval = GetY(one_val);
                                float maxpcval = GetY(zero_val);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged with the study's label and full exception text, and nothing
                // is rethrown.
                GeneralEvents.Reference.OnLogEntryRequest(this, "SetMinMaxStudies - Error in setting min and max value for study :" + study.Label + ex.ToString());
            }
        }
    }
}
