/*
 * Draws a study's text markers onto this chart pane, one series per key of the result's marker
 * dictionary. It first returns early unless one of the first three series, in the dictionary's
 * enumeration order, overlaps the visible timestamp range. It then works out a baseline minimum
 * and a pixels-per-unit scale from YMin, YMax and the client height less the label band. A pane
 * that shows price labels, is not the master graph and is logarithmic recomputes both with a 0.01
 * floor and sends each marker to DrawLogMarker; every other pane uses DrawMarker. Any exception is
 * logged along with the caller name, and the brush is disposed in finally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphDesigner : IDisposable 
    {
        /// <summary>
        /// The caller argument is used only to tag the error log entries written by the catch
        /// blocks.
        /// </summary>
        private void DrawIndicatorMarkers(Graphics g, string caller)
        {
            // Declared outside the try so that finally can dispose it; it is still null if the
            // method fails before the brush is created.
            SolidBrush brush = null;
            try
            {
                SetGraphicsQuality(g);
                float labelAreaWidth = parent.LabelAreaWidth;
                // The cast throws InvalidCastException if Indicator is not an IStudy, and the
                // general catch logs it.
                Dictionary<string, List<ResultData>> dictionary = ((IStudy)this.Indicator).Result.Markers;
                brush = new SolidBrush(Pelralix.TradeTiger.Global.AppConfiguration.General.Paint.Color);
                // Keys.First() throws InvalidOperationException on an empty marker dictionary, and
                // the matching catch logs it.
                List<ResultData> resultDatas = dictionary[dictionary.Keys.First()];
                if (resultDatas.Count == 0)
                {
                    return;
                }
                bool showPriceLabel = this.ShowPriceLabel;
                // Each series is treated as sorted by ascending timestamp, so it lies wholly
                // outside the view when its first point is after HighRange or its last is before
                // LowRange; with a range of 100..200, a series spanning 210..300 fails. A lone
                // series that fails is not skipped here, and its points are still filtered one by
                // one below.
                if ((resultDatas.FirstOrDefault().Timestamp > this.graphData.HighRange || resultDatas.Last().Timestamp < this.graphData.LowRange) && dictionary.Count > 1)
                {
                    // An empty first series throws here, because FirstOrDefault yields null for an
                    // empty list. That exception is then caught and logged, and nothing is drawn.
                    // The second and third series are checked for Count > 0.
                    resultDatas = dictionary[dictionary.Keys.ToList().Skip(1).First()];
                    if (resultDatas.Count == 0 || resultDatas.First().Timestamp > this.graphData.HighRange || resultDatas.Last().Timestamp < this.graphData.LowRange)
                    {
                        // Only the third key is tried after the second; keys beyond it never count
                        // towards this early-exit check.
                        bool visible = false;
                        if (dictionary.Count > 2)
                        {
                            resultDatas = dictionary[dictionary.Keys.ToList().Skip(2).First()];
                            visible = resultDatas.Count > 0 && resultDatas.First().Timestamp <= this.graphData.HighRange && resultDatas.Last().Timestamp >= this.graphData.LowRange;
                        }
                        if (!visible)
                        {
                            return;
                        }
                    }
                }
                // Checked only after the visibility test, and before anything is drawn.
                if (labelAreaWidth < 0f)
                {
                    return;
                }
                if (isSelfGraph)
                {
                    // YMax and YMin are round-tripped through strings, using the current culture
                    // both ways.
                    DrawHorizontalLines(g, false, false, Convert.ToSingle(this.YMax.ToString()), Convert.ToSingle(this.YMin.ToString()));
                }
                // Convert.ToDecimal throws OverflowException when YMin is NaN, infinite or beyond
                // decimal range, and the general catch logs it.
                float minimum = Convert.ToSingle(Convert.ToDouble(Convert.ToDecimal(this.YMin)).ToString());
                // Pixels per value unit, for example (300 - 20) / (110 - 100) = 28. This is float
                // division, so equal YMax and YMin give an infinite or NaN scale and no exception.
                float scale = (this.ClientAreaHeight - this.recClientAreaLabel.Height) / float.Parse((this.YMax - this.YMin).ToString());
                if (showPriceLabel)
                {
                    if (!this.IsMasterGraph)
                    {
                        // Log path, used only for a pane that shows price labels and is not the
                        // master graph. Unknown keys fall to the default branch and are logged.
                        if (this.GraphType == GraphContainer.LogarithmicGraphType)
                        {
                            float lowest = this.YMin;
                            // A non-positive lower bound is raised to 0.01 before the scale is
                            // computed, so YMin -5 with YMax 50 gives a divisor of 49.99 and not
                            // 55.
                            if (lowest <= 0f)
                            {
                                lowest = 0.01f;
                            }
                            minimum = Convert.ToSingle(Convert.ToDouble(Convert.ToDecimal(lowest)).ToString());
                            float cm = Convert.ToSingle(Convert.ToDouble(Convert.ToDecimal(this.YMax)).ToString());
                            scale = (this.ClientAreaHeight - this.recClientAreaLabel.Height) / float.Parse((cm - minimum).ToString());
                            foreach (string item in dictionary.Keys)
                            {
                                // Log markers are filtered by IsLogMarkerVisible; the linear loop
                                // below uses IsMarkerVisible.
                                List<ResultData> datas = dictionary[item].ToList().Where(IsLogMarkerVisible).ToList();
                                string text2 = string.Empty;
                                float textOffset = 0f;
                                int lineOffset = 0;
                                switch (item)
                                {
                                    case Pelralix.TradeTiger.Global.GeneralIndicators.ABS_SUB_1:
                                        text2 = "___";
                                        brush.Color = greenPen.Color;
                                        // textOffset uses the float GetHeight() and lineOffset the
                                        // integer Height, so with both at 16 these give -12.0 and
                                        // -(16 - 4) = -12.
                                        textOffset = -(drawFont.GetHeight() - drawFont.GetHeight() / 4f);
                                        lineOffset = -(drawFont.Height - drawFont.Height / 4);
                                        break;
                                    case Pelralix.TradeTiger.Global.GeneralIndicators.ABS_SUB_2:
                                        text2 = "___";
                                        brush.Color = greenPen.Color;
                                        textOffset = -(drawFont.GetHeight() - drawFont.GetHeight() / 4f);
                                        // This differs from ABS_SUB_1 only in lineOffset: with
                                        // Height 16 it is -(16 / 5) = -3, because integer division
                                        // truncates.
                                        lineOffset = -(drawFont.Height / 5);
                                        break;
                                    case Pelralix.TradeTiger.Global.GeneralIndicators.ABS_SUB_3:
                                        text2 = "_+_";
                                        brush.Color = redPen.Color;
                                        textOffset = -(drawFont15.GetHeight() - drawFont15.GetHeight() / 4f);
                                        lineOffset = -(drawFont15.Height - drawFont15.Height / 4);
                                        break;
                                    case Pelralix.TradeTiger.Global.GeneralIndicators.ABS_SUB_4:
                                        text2 = "_+_";
                                        brush.Color = redPen.Color;
                                        textOffset = -(drawFont15.GetHeight() - drawFont15.GetHeight() / 4f);
                                        lineOffset = -(drawFont15.Height / 5);
                                        break;
                                    case Pelralix.TradeTiger.Global.GeneralIndicators.ABS_SUB_5:
                                        text2 = "__+__";
                                        brush.Color = adxPen.Color;
                                        textOffset = -(drawFont20.GetHeight() - drawFont20.GetHeight() / 4f);
                                        lineOffset = -(drawFont20.Height - drawFont20.Height / 4);
                                        break;
                                    case Pelralix.TradeTiger.Global.GeneralIndicators.ABS_SUB_6:
                                        text2 = "__+__";
                                        brush.Color = adxPen.Color;
                                        textOffset = -(drawFont20.GetHeight() - drawFont20.GetHeight() / 4f);
                                        lineOffset = -(drawFont20.Height / 5);
                                        break;
                                    case Pelralix.TradeTiger.Global.GeneralIndicators.OBV:
                                        text2 = "OBV";
                                        brush.Color = greenPen.Color;
                                        textOffset = -(drawFont15.GetHeight() - drawFont15.GetHeight() / 10f);
                                        // Height / 20 truncates, so any font under 20 pixels high
                                        // gives a lineOffset of 0.
                                        lineOffset = -(drawFont15.Height / 20);
                                        break;
                                    case Pelralix.TradeTiger.Global.GeneralIndicators.SPK:
                                        text2 = "SPK";
                                        brush.Color = redPen.Color;
                                        textOffset = -(drawFont15.GetHeight() - drawFont15.GetHeight() / 8f);
                                        // With Height 20 this is -(20 - 4) = -16.
                                        lineOffset = -(drawFont15.Height - drawFont15.Height / 5);
                                        break;
                                    default:
                                        // An unknown key is logged and not skipped, and its
                                        // markers still go to DrawLogMarker with empty text and
                                        // zero offsets.
                                        Pelralix.TradeTiger.Global.GeneralEvents.Reference.AddEventLog(this, string.Concat("Invalid indicator marker type :", item));
                                        break;
                                }
                                // Every key is measured with drawFont, including those whose
                                // offsets come from drawFont15 or drawFont20.
                                SizeF sizeF2 = g.MeasureString(text2, drawFont);
                                if (datas.Count > 0)
                                {
                                    // DrawLogMarker gets the floored minimum and the scale
                                    // recomputed above, not the linear values.
                                    datas.ToList().ForEach(data => DrawLogMarker(g, brush, data, text2, sizeF2, textOffset, lineOffset, labelAreaWidth, minimum, scale));
                                }
                            }
                            // Returning here keeps the linear loop below from drawing the same
                            // markers a second time.
                            return;
                        }
                    }
                }
                // Reached when price labels are off, when this is the master graph, or when the
                // graph type is not logarithmic.
                foreach (string item in dictionary.Keys)
                {
                    List<ResultData> datas = dictionary[item].ToList().Where(IsMarkerVisible).ToList();
                    string text2 = string.Empty;
                    // Resetting the colour for each key stops the previous key's colour carrying
                    // into a key the switch does not recolour, such as one that falls to the
                    // default branch.
                    brush.Color = Pelralix.TradeTiger.Global.AppConfiguration.General.Paint.Color;
                    float textOffset = 0f;
                    int lineOffset = 0;
                    switch (item)
                    {
                        case Pelralix.TradeTiger.Global.GeneralIndicators.OBV:
                            text2 = "OBV";
                            brush.Color = greenPen.Color;
                            textOffset = -(drawFont15.GetHeight() - drawFont15.GetHeight() / 10f);
                            lineOffset = -(drawFont15.Height / 20);
                            break;
                        case Pelralix.TradeTiger.Global.GeneralIndicators.SPK:
                            text2 = "SPK";
                            brush.Color = redPen.Color;
                            textOffset = -(drawFont15.GetHeight() - drawFont15.GetHeight() / 8f);
                            lineOffset = -(drawFont15.Height - drawFont15.Height / 5);
                            break;
                        // Each ABS_SUB pair shares its glyph, colour and textOffset and differs
                        // only in lineOffset: the odd key uses Height - Height / 4 and the even
                        // key Height / 5.
                        case Pelralix.TradeTiger.Global.GeneralIndicators.ABS_SUB_1:
                            text2 = "___";
                            brush.Color = greenPen.Color;
                            textOffset = -(drawFont.GetHeight() - drawFont.GetHeight() / 4f);
                            lineOffset = -(drawFont.Height - drawFont.Height / 4);
                            break;
                        case Pelralix.TradeTiger.Global.GeneralIndicators.ABS_SUB_2:
                            text2 = "___";
                            brush.Color = greenPen.Color;
                            textOffset = -(drawFont.GetHeight() - drawFont.GetHeight() / 4f);
                            lineOffset = -(drawFont.Height / 5);
                            break;
                        case Pelralix.TradeTiger.Global.GeneralIndicators.ABS_SUB_3:
                            text2 = "_+_";
                            brush.Color = redPen.Color;
                            textOffset = -(drawFont15.GetHeight() - drawFont15.GetHeight() / 4f);
                            lineOffset = -(drawFont15.Height - drawFont15.Height / 4);
                            break;
                        case Pelralix.TradeTiger.Global.GeneralIndicators.ABS_SUB_4:
                            text2 = "_+_";
                            brush.Color = redPen.Color;
                            textOffset = -(drawFont15.GetHeight() - drawFont15.GetHeight() / 4f);
                            lineOffset = -(drawFont15.Height / 5);
                            break;
                        case Pelralix.TradeTiger.Global.GeneralIndicators.ABS_SUB_5:
                            text2 = "__+__";
                            brush.Color = adxPen.Color;
                            textOffset = -(drawFont20.GetHeight() - drawFont20.GetHeight() / 4f);
                            lineOffset = -(drawFont20.Height - drawFont20.Height / 4);
                            break;
                        case Pelralix.TradeTiger.Global.GeneralIndicators.ABS_SUB_6:
                            text2 = "__+__";
                            brush.Color = adxPen.Color;
                            textOffset = -(drawFont20.GetHeight() - drawFont20.GetHeight() / 4f);
                            lineOffset = -(drawFont20.Height / 5);
                            break;
                        default:
                            // As in the log loop, an unknown key is logged, and its markers are
                            // still drawn with empty text, zero offsets and the configured colour.
                            Pelralix.TradeTiger.Global.GeneralEvents.Reference.AddEventLog(this, string.Concat("Invalid indicator marker type :", item));
                            break;
                    }
                    SizeF sizeF2 = g.MeasureString(text2, drawFont);
                    if (datas.Count > 0)
                    {
                        // ForEach runs synchronously, so the lambda sees this key's brush colour,
                        // text and offsets before the next key changes them.
                        datas.ToList().ForEach(data => DrawMarker(g, brush, data, text2, sizeF2, textOffset, lineOffset, labelAreaWidth, minimum, scale));
                    }
                }
            }
            catch (ArgumentOutOfRangeException ex)
            {
                // All three handlers write the same entry: message, caller and stack trace.
                // Nothing is rethrown, so a failure partway through leaves whatever was drawn
                // before it.
                GeneralEvents.Reference.AddErrorLog(this, string.Concat(ex.Message, " : ", caller, ex.StackTrace));
            }
            catch (InvalidOperationException ex2)
            {
                GeneralEvents.Reference.AddErrorLog(this, string.Concat(ex2.Message, " : ", caller, ex2.StackTrace));
            }
            catch (Exception ex3)
            {
                GeneralEvents.Reference.AddErrorLog(this, string.Concat(ex3.Message, " : ", caller, ex3.StackTrace));
            }
            finally
            {
                // Disposing here covers the early returns as well as the exception paths.
                if (brush != null)
                {
                    brush.Dispose();
                }
            }
        }
    }
}
