/*
 * Draws the chart's tracker ball at a clicked or snapped price and, along the bottom edge, a
 * readout of the bar's date or time, an optional Buy or Sell tag, the price and, when snapping on
 * non-line charts, the bar's open, high, low and close. TrackerBallForPrice turns the click into a
 * value, turns that value into a pixel row, erases the previous ball by drawing back a saved image
 * of the window, then saves a new patch through GetWindowCaptureAsBitmap before drawing the new
 * ball. The fields mouseDownPoint, TrackerBallImage and startPosition carry state from one call to
 * the next, so calls must run in order on the same window.
 */
#pragma warning disable 1591
using System;
using System.Drawing;
using System.Text;

using Pelralix.TradeTiger.Indicators;

using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;



using Pelralix.TradeTiger.OrderServices;






using System.Diagnostics;

using System.Runtime.CompilerServices;
using ActiproSoftware.Windows.Controls.Docking;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphDesigner : IDisposable
    {
        /// <summary>
        /// Expects index to address the bar under the cursor and PointOfClick to be in the same
        /// client coordinates as Handle's window, since both the erase and the capture use those
        /// coordinates directly.
        /// </summary>
        public void TrackerBallForPrice(Graphics dc, int index, Point PointOfClick, IntPtr Handle, bool snapToPrice)
        {
            PointF dot = new PointF();
            // Every GDI object starts as null so the finally block can dispose only those actually
            // created, even when the guard below returns early.
            SolidBrush _BackGround = null;
            SolidBrush _Blue = null;
            SolidBrush _Yellow = null;
            SolidBrush _Black = null;
            SolidBrush _White = null;
            Pen pen = null;
            Font font = null;

            try
            {
                _Blue = new SolidBrush(GlobalChartSettings.TrackerBall.LabelFill);
                _Yellow = new SolidBrush(GlobalAppColors.TrackerBallFillColor);
                _Black = new SolidBrush(GlobalChartSettings.chartSettingValues.ytrackerSideColor);
                _White = new SolidBrush(GlobalAppColors.TrackerBallInfoForecolor);
                pen = new Pen(GlobalAppColors.TrackerBallFillColor);
                // Nothing is drawn unless this designer's iscurrency flag is set and price data
                // exists; the return still runs the finally block, so the brushes and pen created
                // above are released.
                if (!this.iscurrency || parent.lstPriceDataFut == null || parent.lstPriceDataFut.Count == 0)
                    return;

                String stringEvent = string.Empty;
                // An index past the end is clamped to the last bar, so a click to the right of the
                // data reads the newest bar.
                if (index > parent.lstPriceDataFut.Count - 1)
                    index = parent.lstPriceDataFut.Count - 1;

                // For tick-wise data the bar's PriceVolume is added as ticks to a fixed base
                // DateTime to make the time text; other data types print the bar's Date as it
                // stands.
                if (parent.GlobalPlots.GraphDataType == Constants.GraphDataType.TicksWise)
                {
                    Int32 test = parent.lstPriceDataFut[index].PriceVolume;
                    stringEvent = Convert.ToString((new DateTime(98430062).AddTicks(test))) + Environment.NewLine;
                }
                else
                {
                    stringEvent = Convert.ToString(parent.lstPriceDataFut[index].Date) + Environment.NewLine;
                }
                float double_Y = 0;
                // The Buy or Sell tag follows the shortcut state on IndicatorDesigner, and any
                // other state adds no tag.
                if (IndicatorDesigner.ShortCutbuy == IndicatorType.Buy)
                    stringEvent += " Buy";
                else if (IndicatorDesigner.ShortCutbuy == IndicatorType.Sell)
                    stringEvent += " Sell";

                // Three cases set the price. Snapping on a non-line chart calls ValueToIndex with
                // snapping on and adds no price to the label, because the OHLC readout below shows
                // the values. Snapping on a line chart calls ValueToIndex with snapping off and
                // adds the price. With no snapping, IndexToValue converts the pixel row.
                if (snapToPrice && graphType != WinFormChartConstant.GraphType.Line)
                    double_Y = parent.ValueToIndex(index, PointOfClick.Y, GetHighLowValue(), snapToPrice);
                else if (snapToPrice)
                {
                    double_Y = parent.ValueToIndex(index, PointOfClick.Y, GetHighLowValue(), false);
                    if (parent.iscurrency == true)
                    {
                        // The parent's iscurrency flag picks four decimals instead of two, so
                        // 1.23456 shows as "1.2346" rather than "1.23".
                        stringEvent += double_Y.ToString("F4");
                    }
                    else
                    {
                        stringEvent += double_Y.ToString("F2");
                    }
                }
                else
                {
                    double_Y = parent.IndexToValue(PointOfClick.Y, GetHighLowValue());
                    if (parent.iscurrency == true)
                    {
                        stringEvent += double_Y.ToString("F4");
                    }
                    else
                    {
                        stringEvent += double_Y.ToString("F2");
                    }
                }
                float trackerY;
                float _convertedValue = 0;
                // With the shortcut key pressed, the value and both axis bounds are mapped in
                // natural-log space, so the value and bounds must be positive for Math.Log to give
                // finite numbers. The pixel formula is the same as in the linear branch.
                if (isShortCutKeyPressed)
                {
                    float _lowValue = Convert.ToSingle(Math.Log(Convert.ToDouble(_Low_Value)));
                    float _highValue = Convert.ToSingle(Math.Log(Convert.ToDouble(_High_Value)));
                    _convertedValue = (_Lower_Y_Value - recClientAreaLabel.Height) / (_highValue - _lowValue);
                    double_Y = Convert.ToSingle(Math.Log(Convert.ToDouble(double_Y)));
                    trackerY = _Upper_Y_Value + _Y_Offset - (double_Y - _lowValue == 0f ? 0f : (double_Y - _lowValue) * _convertedValue);
                }
                else
                {
                    // Linear mapping of the value to a pixel row. For example, with _Low_Value
                    // 100, _High_Value 200, _Lower_Y_Value 420 and a label height of 20, the scale
                    // is 400 / 100 = 4 pixels per unit. A value of 150 with _Upper_Y_Value 410 and
                    // no offset then gives 410 - 50 * 4 = 210.
                    _convertedValue = (_Lower_Y_Value - recClientAreaLabel.Height) / (_High_Value - _Low_Value);
                    trackerY = _Upper_Y_Value + _Y_Offset - (double_Y - _Low_Value == 0f ? 0f : (double_Y - _Low_Value) * _convertedValue);
                }

                // Drawing the saved patch over the last ball's spot erases it. The -2 and +1
                // offsets, added to the mouseDownPoint set at the end of the previous call, land
                // on the capture origin. For example, trackerY 210.4 stores 209, and 209 - 2 + 1 =
                // 208 equals Convert.ToInt32(210.4 - 2).
                if (TrackerBallImage != null)
                    dc.DrawImage(TrackerBallImage, mouseDownPoint.X - 2, mouseDownPoint.Y - 2 + 1);

                Image previousTrackerBallImage = TrackerBallImage;
                // The new patch is captured before this call's ball is drawn. It is square, Size +
                // 5 pixels on each side, and starts 2 pixels left of and above the ball, so with
                // Size 10 it spans from X - 2 to X + 13.
                TrackerBallImage = GetWindowCaptureAsBitmap(Handle, 0, 0, Convert.ToInt32(GlobalChartSettings.TrackerBall.Size) + 5, Convert.ToInt32(GlobalChartSettings.TrackerBall.Size) + 5, PointOfClick.X - 2, Convert.ToInt32(trackerY - 2f));
                // The old image is disposed only after the field points at the new one, so
                // TrackerBallImage never refers to a disposed bitmap.
                if (previousTrackerBallImage != null)
                    previousTrackerBallImage.Dispose();
                // The label text is stored on the instance before any OHLC text replaces
                // stringEvent below.
                TrackerBallLabel = stringEvent;
                //Prepare Blue Label

                SizeF szEvent = dc.MeasureString(TrackerBallLabel, fontLabel);

                //Draw Blue Label
                dot = new PointF((Left + Right) / 2f + TrackerBallLabel.Length / 2, Bottom);

                // The label box is placed at the horizontal midpoint of the area, shifted right by
                // half the character count (an integer division), on the Bottom edge, and sized to
                // the text measured with fontLabel.
                dc.FillRectangle(_Blue, dot.X, dot.Y, szEvent.Width, szEvent.Height - 2);
                dc.FillRectangle(_Blue, dot.X, dot.Y, szEvent.Width, szEvent.Height - 2);

                // The pen is changed to the side color and a 3-pixel width, and the fill brush is
                // then given the same color, so the ball's outline and fill match.
                pen.Color = GlobalChartSettings.chartSettingValues.ytrackerSideColor;
                pen.Width = 3;

                // A fresh Font is built from the tracker font settings, with the size rounded to a
                // whole number, and is disposed in the finally block.
                font = new Font(GlobalChartSettings.TrackerFont.Name, Convert.ToInt32(GlobalChartSettings.TrackerFont.Size), GlobalChartSettings.TrackerFont.Style);

                dc.DrawEllipse(pen, PointOfClick.X, trackerY, Convert.ToInt32(GlobalChartSettings.TrackerBall.Size), Convert.ToInt32(GlobalChartSettings.TrackerBall.Size));
                _Yellow.Color = pen.Color;
                dc.FillEllipse(_Yellow, PointOfClick.X, trackerY, Convert.ToInt32(GlobalChartSettings.TrackerBall.Size), Convert.ToInt32(GlobalChartSettings.TrackerBall.Size));

                // Stores the ball position as text, the X coordinate followed by ", y: " and the
                // float row.
                TrackerBallPoint = PointOfClick.X.ToString() + ", y: " + trackerY.ToString();

                // This brush uses the same color as _White, so text drawn with either looks the
                // same.
                _BackGround = new SolidBrush(GlobalAppColors.TrackerBallInfoForecolor);

                if (snapToPrice && graphType != WinFormChartConstant.GraphType.Line)
                {
                    SizeF sz = dc.MeasureString(stringEvent, font);

                    // Before the reset, startPosition still holds where the previous call's
                    // readout ended. The background fill width is taken from that value less 350
                    // before drawing restarts at the midpoint.
                    dc.FillRectangle(_Blue, (Left + Right) / 2f, Bottom, startPosition - 35 * 10, (int)sz.Height);
                    startPosition = (int)(Left + Right) / 2;

                    sz = dc.MeasureString(stringEvent, font);
                    // The date and tag text goes first, and each later segment starts 1 pixel past
                    // the measured width of the one before it.
                    dc.DrawString(stringEvent, font, _Black, startPosition, Bottom);
                    startPosition += (int)sz.Width + 1;

                    if (GraphType == WinFormChartConstant.GraphType.RenkoChart)
                    {
                        // For Renko charts in tick-wise or time-wise style, values come only from
                        // a study named as the localized Renko overlay, read from its "open",
                        // "high", "low" and "close" series at index. With any other study no OHLC
                        // segments are drawn.
                        if (parent.GlobalPlots.SelectedGraphStyle == Constants.GraphDataType.TicksWise || parent.GlobalPlots.SelectedGraphStyle == Constants.GraphDataType.TimeWise)
                        {
                            IStudy iStudy = (IStudy)IndicatorDesigner;
                            if (iStudy.StudyName == Language.GetString("RENKO_OVERLAY"))
                            {
                                string stringPrefix = Language.GetString("VALUE_OPEN");
                                float double_V = Convert.ToSingle(iStudy.indicatorDataRenko["open"][index]);
                                stringEvent = stringPrefix + double_V.ToString("F2");
                                sz = dc.MeasureString(stringEvent, font);
                                // A field gets a blue background when its localized name matches
                                // the parent's indOHLC selection, and a black one otherwise. The
                                // same pattern repeats for each of the four fields in every
                                // branch.
                                if (parent.indOHLC == Language.GetString("Indicator_OHLC_Open"))
                                {
                                    dc.FillRectangle(Brushes.Blue, startPosition, Bottom, (int)sz.Width, (int)sz.Height);
                                }
                                else
                                {
                                    dc.FillRectangle(Brushes.Black, startPosition, Bottom, (int)sz.Width, (int)sz.Height);
                                }
                                dc.DrawString(stringEvent, font, _White, startPosition, Bottom);
                                startPosition += (int)sz.Width + 1;

                                stringPrefix = Language.GetString("VALUE_HIGH");
                                double_V = Convert.ToSingle(iStudy.indicatorDataRenko["high"][index]);
                                stringEvent = stringPrefix + double_V.ToString("F2");
                                sz = dc.MeasureString(stringEvent, font);
                                if (parent.indOHLC == Language.GetString("Indicator_OHLC_High"))
                                {
                                    dc.FillRectangle(Brushes.Blue, startPosition, Bottom, (int)sz.Width, (int)sz.Height);
                                }
                                else
                                {
                                    dc.FillRectangle(Brushes.Black, startPosition, Bottom, (int)sz.Width, (int)sz.Height);
                                }
                                dc.DrawString(stringEvent, font, _White, startPosition, Bottom);
                                startPosition += (int)sz.Width + 1;

                                stringPrefix = Language.GetString("VALUE_LOW");
                                double_V = Convert.ToSingle(iStudy.indicatorDataRenko["low"][index]);
                                stringEvent = stringPrefix + double_V.ToString("F2");
                                sz = dc.MeasureString(stringEvent, font);
                                if (parent.indOHLC == Language.GetString("Indicator_OHLC_Low"))
                                {
                                    dc.FillRectangle(Brushes.Blue, startPosition, Bottom, (int)sz.Width, (int)sz.Height);
                                }
                                else
                                {
                                    dc.FillRectangle(Brushes.Black, startPosition, Bottom, (int)sz.Width, (int)sz.Height);
                                }
                                dc.DrawString(stringEvent, font, _White, startPosition, Bottom);
                                startPosition += (int)sz.Width + 1;

                                stringPrefix = Language.GetString("VALUE_CLOSE");
                                double_V = Convert.ToSingle(iStudy.indicatorDataRenko["close"][index]);
                                stringEvent = stringPrefix + double_V.ToString("F2");
                                sz = dc.MeasureString(stringEvent, font);
                                if (parent.indOHLC == Language.GetString("Indicator_OHLC_Close"))
                                {
                                    dc.FillRectangle(Brushes.Blue, startPosition, Bottom, (int)sz.Width, (int)sz.Height);
                                }
                                else
                                {
                                    dc.FillRectangle(Brushes.Black, startPosition, Bottom, (int)sz.Width, (int)sz.Height);
                                }
                                dc.DrawString(stringEvent, font, _White, startPosition, Bottom);
                                startPosition += (int)sz.Width + 1;
                            }
                        }
                        else
                        {
                            // In the other Renko styles, values come from the Renko chart's own
                            // price list at index with four decimals. The clamp above bounds only
                            // lstPriceDataFut, so this list must also have an element at index.
                            string stringPrefix = Language.GetString("VALUE_OPEN");
                            float double_V = parent.RenkoChart.RenkoData.lstPriceData[index].OpenPrice;
                            stringEvent = stringPrefix + double_V.ToString("F4");
                            sz = dc.MeasureString(stringEvent, font);
                            if (parent.indOHLC == Language.GetString("Indicator_OHLC_Open"))
                            {
                                dc.FillRectangle(Brushes.Blue, startPosition, Bottom, (int)sz.Width, (int)sz.Height);
                            }
                            else
                            {
                                dc.FillRectangle(Brushes.Black, startPosition, Bottom, (int)sz.Width, (int)sz.Height);
                            }
                            dc.DrawString(stringEvent, font, _White, startPosition, Bottom);
                            startPosition += (int)sz.Width + 1;

                            stringPrefix = Language.GetString("VALUE_HIGH");
                            double_V = parent.RenkoChart.RenkoData.lstPriceData[index].HighPrice;
                            stringEvent = stringPrefix + double_V.ToString("F4");
                            sz = dc.MeasureString(stringEvent, font);
                            if (parent.indOHLC == Language.GetString("Indicator_OHLC_High"))
                            {
                                dc.FillRectangle(Brushes.Blue, startPosition, Bottom, (int)sz.Width, (int)sz.Height);
                            }
                            else
                            {
                                dc.FillRectangle(Brushes.Black, startPosition, Bottom, (int)sz.Width, (int)sz.Height);
                            }
                            dc.DrawString(stringEvent, font, _BackGround, startPosition, Bottom);
                            startPosition += (int)sz.Width + 1;

                            stringPrefix = Language.GetString("VALUE_LOW");
                            double_V = parent.RenkoChart.RenkoData.lstPriceData[index].LowPrice;
                            stringEvent = stringPrefix + double_V.ToString("F4");
                            sz = dc.MeasureString(stringEvent, font);
                            if (parent.indOHLC == Language.GetString("Indicator_OHLC_Low"))
                            {
                                dc.FillRectangle(Brushes.Blue, startPosition, Bottom, (int)sz.Width, (int)sz.Height);
                            }
                            else
                            {
                                dc.FillRectangle(Brushes.Black, startPosition, Bottom, (int)sz.Width, (int)sz.Height);
                            }
                            dc.DrawString(stringEvent, font, _White, startPosition, Bottom);
                            startPosition += (int)sz.Width + 1;

                            stringPrefix = Language.GetString("VALUE_CLOSE");
                            double_V = parent.RenkoChart.RenkoData.lstPriceData[index].ClosePrice;
                            stringEvent = stringPrefix + double_V.ToString("F4");
                            sz = dc.MeasureString(stringEvent, font);
                            if (parent.indOHLC == Language.GetString("Indicator_OHLC_Close"))
                            {
                                dc.FillRectangle(Brushes.Blue, startPosition, Bottom, (int)sz.Width, (int)sz.Height);
                            }
                            else
                            {
                                dc.FillRectangle(Brushes.Black, startPosition, Bottom, (int)sz.Width, (int)sz.Height);
                            }
                            dc.DrawString(stringEvent, font, _White, startPosition, Bottom);
                            startPosition += (int)sz.Width + 1;
                        }
                    }
                    else if (parent.GlobalPlots.SelectedGraphStyle == Constants.GraphDataType.TicksWise || parent.GlobalPlots.SelectedGraphStyle == Constants.GraphDataType.TimeWise)
                    {

                        // Tick-wise and time-wise non-Renko charts show the bar's prices with two
                        // decimals.
                        string stringPrefix = Language.GetString("VALUE_OPEN");
                        float double_V = parent.lstPriceDataFut[index].OpenPrice;
                        stringEvent = stringPrefix + double_V.ToString("F2");
                        sz = dc.MeasureString(stringEvent, font);
                        if (parent.indOHLC == Language.GetString("Indicator_OHLC_Open"))
                        {
                            dc.FillRectangle(Brushes.Blue, startPosition, Bottom, (int)sz.Width, (int)sz.Height);
                        }
                        else
                        {
                            dc.FillRectangle(Brushes.Black, startPosition, Bottom, (int)sz.Width, (int)sz.Height);
                        }
                        dc.DrawString(stringEvent, font, _White, startPosition, Bottom);
                        startPosition += (int)sz.Width + 1;

                        stringPrefix = Language.GetString("VALUE_HIGH");
                        double_V = parent.lstPriceDataFut[index].HighPrice;
                        stringEvent = stringPrefix + double_V.ToString("F2");
                        sz = dc.MeasureString(stringEvent, font);
                        if (parent.indOHLC == Language.GetString("Indicator_OHLC_High"))
                        {
                            dc.FillRectangle(Brushes.Blue, startPosition, Bottom, (int)sz.Width, (int)sz.Height);
                        }
                        else
                        {
                            dc.FillRectangle(Brushes.Black, startPosition, Bottom, (int)sz.Width, (int)sz.Height);
                        }
                        dc.DrawString(stringEvent, font, _White, startPosition, Bottom);
                        startPosition += (int)sz.Width + 1;

                        stringPrefix = Language.GetString("VALUE_LOW");
                        double_V = parent.lstPriceDataFut[index].LowPrice;
                        stringEvent = stringPrefix + double_V.ToString("F2");
                        sz = dc.MeasureString(stringEvent, font);
                        if (parent.indOHLC == Language.GetString("Indicator_OHLC_Low"))
                        {
                            dc.FillRectangle(Brushes.Blue, startPosition, Bottom, (int)sz.Width, (int)sz.Height);
                        }
                        else
                        {
                            dc.FillRectangle(Brushes.Black, startPosition, Bottom, (int)sz.Width, (int)sz.Height);
                        }
                        dc.DrawString(stringEvent, font, _White, startPosition, Bottom);
                        startPosition += (int)sz.Width + 1;

                        stringPrefix = Language.GetString("VALUE_CLOSE");
                        double_V = parent.lstPriceDataFut[index].ClosePrice;
                        stringEvent = stringPrefix + double_V.ToString("F2");
                        sz = dc.MeasureString(stringEvent, font);
                        if (parent.indOHLC == Language.GetString("Indicator_OHLC_Close"))
                        {
                            dc.FillRectangle(Brushes.Blue, startPosition, Bottom, (int)sz.Width, (int)sz.Height);
                        }
                        else
                        {
                            dc.FillRectangle(Brushes.Black, startPosition, Bottom, (int)sz.Width, (int)sz.Height);
                        }
                        dc.DrawString(stringEvent, font, _White, startPosition, Bottom);
                        startPosition += (int)sz.Width + 1;
                    }
                    else
                    {
                        // Every other data style shows the same four prices with four decimals.
                        string stringPrefix = Language.GetString("VALUE_OPEN");
                        float double_V = parent.lstPriceDataFut[index].OpenPrice;
                        stringEvent = stringPrefix + double_V.ToString("F4");
                        sz = dc.MeasureString(stringEvent, font);
                        if (parent.indOHLC == Language.GetString("Indicator_OHLC_Open"))
                        {
                            dc.FillRectangle(Brushes.Blue, startPosition, Bottom, (int)sz.Width, (int)sz.Height);
                        }
                        else
                        {
                            dc.FillRectangle(Brushes.Black, startPosition, Bottom, (int)sz.Width, (int)sz.Height);
                        }
                        dc.DrawString(stringEvent, font, _White, startPosition, Bottom);
                        startPosition += (int)sz.Width + 1;

                        stringPrefix = Language.GetString("VALUE_HIGH");
                        double_V = parent.lstPriceDataFut[index].HighPrice;
                        stringEvent = stringPrefix + double_V.ToString("F4");
                        sz = dc.MeasureString(stringEvent, font);
                        if (parent.indOHLC == Language.GetString("Indicator_OHLC_High"))
                        {
                            dc.FillRectangle(Brushes.Blue, startPosition, Bottom, (int)sz.Width, (int)sz.Height);
                        }
                        else
                        {
                            dc.FillRectangle(Brushes.Black, startPosition, Bottom, (int)sz.Width, (int)sz.Height);
                        }
                        dc.DrawString(stringEvent, font, _White, startPosition, Bottom);
                        startPosition += (int)sz.Width + 1;

                        stringPrefix = Language.GetString("VALUE_LOW");
                        double_V = parent.lstPriceDataFut[index].LowPrice;
                        stringEvent = stringPrefix + double_V.ToString("F4");
                        sz = dc.MeasureString(stringEvent, font);
                        if (parent.indOHLC == Language.GetString("Indicator_OHLC_Low"))
                        {
                            dc.FillRectangle(Brushes.Blue, startPosition, Bottom, (int)sz.Width, (int)sz.Height);
                        }
                        else
                        {
                            dc.FillRectangle(Brushes.Black, startPosition, Bottom, (int)sz.Width, (int)sz.Height);
                        }
                        dc.DrawString(stringEvent, font, _White, startPosition, Bottom);
                        startPosition += (int)sz.Width + 1;

                        stringPrefix = Language.GetString("VALUE_CLOSE");
                        double_V = parent.lstPriceDataFut[index].ClosePrice;
                        stringEvent = stringPrefix + double_V.ToString("F4");
                        sz = dc.MeasureString(stringEvent, font);
                        if (parent.indOHLC == Language.GetString("Indicator_OHLC_Close"))
                        {
                            dc.FillRectangle(Brushes.Blue, startPosition, Bottom, (int)sz.Width, (int)sz.Height);
                        }
                        else
                        {
                            dc.FillRectangle(Brushes.Black, startPosition, Bottom, (int)sz.Width, (int)sz.Height);
                        }
                        dc.DrawString(stringEvent, font, _White, startPosition, Bottom);
                        startPosition += (int)sz.Width + 1;
                    }
                }
                else
                {
                    // Without the OHLC readout, only the label text is drawn, in LabelFont, at the
                    // same midpoint-based position as the label box.
                    dc.DrawString(stringEvent, LabelFont, _White, (Left + Right) / 2f + stringEvent.Length / 2, Bottom);
                }
                // The ball's position is saved for the erase step of the next call. An exception
                // before this point skips it, so the next erase uses the older position.
                mouseDownPoint.X = PointOfClick.X;
                mouseDownPoint.Y = Convert.ToInt32(trackerY - 1);
            }
            catch (Exception ex)
            {
                // Any failure while drawing is logged with its message and stack trace rather than
                // thrown, and drawing stops at the step that failed.
                GeneralEvents.Reference.OnLog(this, "Error: " + "TrackerBall()" + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace);
            }
            finally
            {
                // Each object is disposed only if it was created, so an exception part-way through
                // set-up releases only what exists.
                if (_BackGround != null)
                    _BackGround.Dispose();
                if (_Blue != null)
                    _Blue.Dispose();
                if (_Yellow != null)
                    _Yellow.Dispose();
                if (_Black != null)
                    _Black.Dispose();
                if (_White != null)
                    _White.Dispose();
                if (pen != null)
                    pen.Dispose();
                if (font != null)
                    font.Dispose();
            }
        }

        /// <summary>
        /// Copies a Width by Height block of the window, taken from SrcX and SrcY, into a new
        /// bitmap at DesX and DesY. It is static and uses no instance state, and the caller owns
        /// the returned bitmap and must dispose it, as TrackerBallForPrice does with the image it
        /// replaces.
        /// </summary>
        public static Bitmap GetWindowCaptureAsBitmap(IntPtr hWnd, int DesX, int DesY, int Width, int Height, int SrcX, int SrcY)
        {
            Bitmap bmp = new Bitmap(Width, Height);
            Graphics g = Graphics.FromImage(bmp);
            // The bitmap's device context is held only for the copy. GDI+ requires it to be
            // released before the Graphics object is used again or disposed.
            IntPtr hDC = g.GetHdc();
            IntPtr hDCWindow = GetDC(hWnd);
            // The window's device context is the copy source, and the raster operation code is
            // passed as the last argument.
            bool Success = BitBlt(hDC, DesX, DesY, Width, Height, hDCWindow, SrcX, SrcY, (Int32)0xCC0020);
            // Both contexts are released in the reverse order they were taken before the Graphics
            // is disposed.
            g.ReleaseHdc(hDC);
            int ret = ReleaseDC(hWnd, hDCWindow);
            g.Dispose();
            return bmp;
        }

    }
}
