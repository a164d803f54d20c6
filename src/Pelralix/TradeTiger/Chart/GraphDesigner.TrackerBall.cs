/*
 * Draws a tracker marker, a ring filled with the tracker colour, on the chart at the height that a
 * data value maps to, and refreshes the header label with that point's text. Each draw method
 * first paints the saved background image back at mouseDownPoint to erase the previous marker. It
 * then captures the background under the new spot into TrackerBallImage and draws the ring. The
 * methods share TrackerBallImage, mouseDownPoint, LabelText and several brush and pen fields, so
 * each call changes state that the next call relies on. Only TrackerBallForPrice stores a new
 * mouseDownPoint. DialogVolume appends a study's value to a label string. Every method logs and
 * swallows its exceptions.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Research;


namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphDesigner : IDisposable
    {
        /// <summary>
        /// Looks up the study output for bar position pos and appends its formatted value, then a
        /// separator, to DateLabel; value is set only when an entry is found. If the list is empty
        /// or its last index is before pos, neither ref argument changes.
        /// </summary>
        private void DialogVolume(int pos, ref string DateLabel, ref float value, IStudy study, string Stockcode)
        {
            try
            {
                List<ResultData> list = study.GetOutPutDataByTargetCode(Stockcode);
                // The lock is taken on the first returned list; the repeated
                // GetOutPutDataByTargetCode calls inside are covered only if they return that same
                // instance.
                lock (list)
                {
                    string time = Constants.SeparatorSpace;
                    int space = 0;
                    if (study.GetOutPutDataByTargetCode(Stockcode).Count > 0)
                    {
                        // Positions past the last output index fall through without touching
                        // DateLabel.
                        if (study.GetOutPutDataByTargetCode(Stockcode).Last().index >= pos)
                        {
                            // The first output entry's index is the offset between bar positions
                            // and list positions. Entry pos - space is read; with space 3
                            // and pos 5, that is entry 2.
                            space = study.GetOutPutDataByTargetCode(Stockcode)[0].index;
                            // Returns early, without appending the separator, when pos - space is
                            // past the end; with Count 4, space 3 and pos 7, 4 <= 4 returns.
                            if (study.GetOutPutDataByTargetCode(Stockcode).Count <= pos - space)
                            {
                                return;
                            }
                            // A pos before the first output index skips the value but still
                            // reaches the separator append below.
                            if (space <= pos)
                            {
                                value = study.GetOutPutDataByTargetCode(Stockcode)[pos - space].Value;
                                if (parent.iscurrency)
                                    DateLabel = string.Concat(DateLabel, value.ToString(Constants.CurrencyFormat));
                                else
                                    DateLabel = string.Concat(DateLabel, value.ToString(Constants.DecimalFormat));
                            }
                            DateLabel = string.Concat(DateLabel, time);
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                // Exceptions are logged and swallowed, so the caller keeps whatever ref values
                // were set before the failure.
                RCLogger.CreateLogMessage(GeneralEvents.Reference, this, Constants.TrackerBallChart + ex.ToString());

            }
        }
        /// <summary>
        /// Maps ValueOfPoint linearly between Space (bottom) and MaxValue (top) of the plot height,
        /// draws the marker there and returns the Y. Example: ClientAreaHeight 300, label height
        /// 20, MaxValue 110, Space 10 gives Yratio 2.8, so value 60 lands 140 pixels above Bottom +
        /// ClientAreaTop.
        /// </summary>
        private float DrawTrackerBallToDraw(Graphics dc, ref Point PointOfClick, IntPtr Handle, string Message, float ValueOfPoint, float Space, float MaxValue)
        {
            float YValue = 0;
            float Yratio;
            try
            {
                sbtrackerBall.Color = Thumb.Current.ScreenMediumColor;
                Yratio = (this.ClientAreaHeight - recClientAreaLabel.Height) / (MaxValue - Space);
                float Ring = this.Bottom + this.ClientAreaTop;
                float last;
                // Forcing 0 here keeps the offset at 0 even when Yratio is infinite, where 0 times
                // infinity would give NaN.
                if (ValueOfPoint - Space != 0)
                    last = (ValueOfPoint - Space) * Yratio;
                else
                    last = 0;
                YValue = Ring - last;
                // Erasing the old marker before capturing the new area keeps the old ring out of
                // the saved image when the two areas overlap.
                if (this.TrackerBallImage != null)
                {
                    dc.DrawImage(this.TrackerBallImage, mouseDownPoint.X - 2, mouseDownPoint.Y - 2);
                }
                // The captured square is the marker size plus 5 pixels, offset by 2, so it covers
                // the 3-pixel-wide ring drawn at PointOfClick.
                this.TrackerBallImage = ChartManager.AddClippingToDraw(Handle, 0, 0, Convert.ToInt32(Thumb.Current.TrackerBallSize) + 5,
                Convert.ToInt32(Thumb.Current.TrackerBallSize) + 5, PointOfClick.X - 2, (int)(YValue - 2));

                // The old LabelText is measured before it is replaced, so the filled rectangle
                // covers the previous label's width. X is the midpoint of Right and ClientAreaLeft
                // plus half the message length, using integer division: 800 and 40 with 15
                // characters give 427.
                SizeF size = dc.MeasureString(this.LabelText, fontLabel);
                PointF PDrawing = new PointF((this.Right + this.ClientAreaLeft) / 2f + Message.Length / 2, this.tablehead);
                dc.FillRectangle(sbtrackerBall, PDrawing.X, PDrawing.Y + 1, size.Width, size.Height - 2);
                this.LabelText = Message;

                // These are shared fields, so the tracker colour and width 3 stay set on them
                // after this call.
                sbtrackerBall.Color = Thumb.Current.TrackerBallColor;
                trackerBallColor.Color = sbtrackerBall.Color;
                trackerBallColor.Width = 3;
                // Background capture and label clearing happen anyway; only the ring is skipped
                // when the mapped point falls outside recClientArea.
                if (recClientArea.Contains(new Point(PointOfClick.X, (int)YValue)))
                {
                    sbtrackerBall.Color = trackerBallColor.Color;
                    dc.DrawEllipse(trackerBallColor, PointOfClick.X, YValue, Convert.ToInt32(Thumb.Current.TrackerBallSize), Convert.ToInt32(Thumb.Current.TrackerBallSize));
                    dc.FillEllipse(sbtrackerBall, PointOfClick.X, YValue, Convert.ToInt32(Thumb.Current.TrackerBallSize), Convert.ToInt32(Thumb.Current.TrackerBallSize));
                }
            }
            catch (ArgumentNullException ex)
            {
                RCLogger.CreateLogMessage(GeneralEvents.Reference, this, Constants.TrackerBallDTopy + ex.Message + Constants.SeperatorBracket + ex.StackTrace);
            }
            catch (Exception ex)
            {
                RCLogger.CreateLogMessage(GeneralEvents.Reference, this, Constants.TrackerBallDTopy + ex.Message + Constants.SeperatorBracket + ex.StackTrace);
            }
            // The Y is returned even if no ring was drawn, and is 0 if an exception occurred
            // before it was computed.
            return YValue;
        }
        /// <summary>
        /// Maps ValueOfPoint linearly between the MinValue and MaxValue fields and draws the
        /// marker. Nothing is drawn and 0 is returned when MaxValue is not positive or the mapping
        /// is not finite.
        /// </summary>
        private float DrawLogTrackerBallToDraw(Graphics dc, ref Point PointOfClick, IntPtr Handle, string Message, float ValueOfPoint)
        {
            PointF PDrawing = new PointF();
            float YValue = 0;
            SolidBrush sbBack = null;
            try
            {
                sbBack = new SolidBrush(Constants.DialogBoxFont);
                // A non-positive MaxValue skips all drawing and leaves YValue at 0.
                if (MaxValue > 0)
                {
                    float Yratio = (this.ClientAreaHeight - recClientAreaLabel.Height) / (MaxValue - MinValue);
                    YValue = this.Bottom + this.ClientAreaTop - (ValueOfPoint - MinValue == 0 ? 0 : (ValueOfPoint - MinValue) * Yratio);
                    // Equal MaxValue and MinValue make Yratio infinite, giving an infinite or NaN
                    // Y; returning 0 here skips drawing, and the finally block still disposes
                    // sbBack.
                    if (Single.IsInfinity(YValue) || Single.IsNaN(YValue))
                    {
                        YValue = 0;
                        return YValue;
                    }
                    if (this.TrackerBallImage != null)
                    {
                        dc.DrawImage(this.TrackerBallImage, mouseDownPoint.X - 2, mouseDownPoint.Y - 2);
                    }
                    this.TrackerBallImage = ChartManager.AddClippingToDraw(Handle, 0, 0, Convert.ToInt32(Thumb.Current.TrackerBallSize) + 5,
                    Convert.ToInt32(Thumb.Current.TrackerBallSize) + 5, PointOfClick.X - 2,
                    (int)(YValue - 2));
                    SizeF size = dc.MeasureString(this.LabelText, fontLabel);
                    PDrawing = new PointF((this.Right + this.ClientAreaLeft) / 2f + Message.Length / 2, this.tablehead);
                    // The shared sbBackGround field is recoloured to the screen colour and stays
                    // that colour after this call.
                    sbBackGround.Color = Thumb.Current.ScreenMediumColor;
                    dc.FillRectangle(sbBackGround, PDrawing.X, PDrawing.Y
                        + 1, size.Width, size.Height
                        - 2);
                    this.LabelText = Message;
                    trackerBallColor.Color = Thumb.Current.TrackerBallColor;
                    trackerBallColor.Width = 3;
                    // sbBack is recoloured to the tracker colour before use, so its initial colour
                    // is never drawn.
                    sbBack.Color = trackerBallColor.Color;
                    dc.DrawEllipse(trackerBallColor, PointOfClick.X, YValue, Convert.ToInt32(Thumb.Current.TrackerBallSize), Convert.ToInt32(Thumb.Current.TrackerBallSize));
                    dc.FillEllipse(sbBack, PointOfClick.X, YValue, Convert.ToInt32(Thumb.Current.TrackerBallSize), Convert.ToInt32(Thumb.Current.TrackerBallSize));
                }
            }
            catch (Exception ex)
            {
                RCLogger.CreateLogMessage(GeneralEvents.Reference, this, Constants.TrackerBallDToDraw
                   + ex.ToString());

            }
            finally
            {
                // Runs on the early return as well, so the local brush is always released.
                if (sbBack != null)
                {
                    sbBack.Dispose();
                }

            }
            return YValue;

        }

        /// <summary>
        /// Places the marker in one of five equal horizontal bands below tablehead, chosen by
        /// Message, and appends that band's pen to Color. The returned Y is the band's vertical
        /// midpoint.
        /// </summary>
        private float DrawLiquidityToDraw(Graphics dc, ref Point PointOfClick, IntPtr Handle, string Message, float ValueOfPoint, ref List<Pen> Color)
        {
            PointF PDrawing = new PointF();
            float YValue = 0;
            SolidBrush sbBack = null;
            try
            {
                sbBack = new SolidBrush(Constants.DialogBoxFont);
                
                if (MaxValue > 0)
                {
                    float Yratio = (this.ClientAreaHeight - recClientAreaLabel.Height) / (MaxValue - MinValue);
                    YValue = this.Bottom + this.ClientAreaTop - (ValueOfPoint - MinValue == 0 ? 0 : (ValueOfPoint - MinValue) * Yratio);
                    // Each band is one fifth of the client height; band k spans tablehead +
                    // height*(k-1) to tablehead + height*k.
                    float height = this.ClientAreaHeight / 5;
                    float value = 0;
                    float hgherValue = this.Bottom;
                    // Messages are matched by exact, case-sensitive comparison. If none matches,
                    // value stays 0 and hgherValue stays Bottom, so Y becomes Bottom / 2 and no
                    // pen is added.
                    if (Message.Equals(Constants.PinBarHighLight))
                    {
                        Color.Add(this.ThumbLiquidity());
                        value = this.tablehead + height;
                        hgherValue = this.tablehead;
                    }
                    else if (Message.Equals(Constants.BullishCoverRed))
                    {
                        value = this.tablehead + height * 2;
                        hgherValue = (this.tablehead + height);
                        Color.Add(this.BullishEngulfingPen());
                    }
                    else if (Message.Equals(Constants.ShootingStar))
                    {
                        value = this.tablehead + height * 3;
                        hgherValue = (this.tablehead + height * 2);
                        Color.Add(this.TableHeadingFooter());
                    }
                    else if (Message.Equals(Constants.MarketStalling))
                    {
                        value = this.tablehead + height * 4;
                        hgherValue = (this.tablehead + height * 3);
                        Color.Add(this.RedBrushObject());
                    }
                    else if (Message.Equals(Constants.ShorUp))
                    {
                        value = this.tablehead + height * 5;
                        hgherValue = (this.tablehead + height * 4);
                        Color.Add(this.GreenBrushObject());
                    }
                    // Midpoint of the band; with height 50 and tablehead 30, ShootingStar gives
                    // 130 + (180 - 130) / 2 = 155.
                    YValue = hgherValue + (value - hgherValue) / 2;
                    // Guards against a non-finite midpoint, for example from a NaN height; returns
                    // 0 without drawing.
                    if (Single.IsInfinity(YValue) || Single.IsNaN(YValue))
                    {
                        YValue = 0;
                        return YValue;
                    }
                    if (this.TrackerBallImage != null)
                    {
                        dc.DrawImage(this.TrackerBallImage, mouseDownPoint.X - 2, mouseDownPoint.Y - 2);
                    }
                    this.TrackerBallImage = ChartManager.AddClippingToDraw(Handle, 0, 0, Convert.ToInt32(Thumb.Current.TrackerBallSize) + 5,
                        Convert.ToInt32(Thumb.Current.TrackerBallSize) + 5, PointOfClick.X - 2,
                        (int)(YValue - 2));

                    SizeF size = dc.MeasureString(this.LabelText, fontLabel);

                    PDrawing = new PointF((this.Right + this.ClientAreaLeft) / 2f + Message.Length / 2, this.tablehead);
                    sbBackGround.Color = Thumb.Current.ScreenMediumColor;
                    dc.FillRectangle(sbBackGround, PDrawing.X, PDrawing.Y
                        + 1, size.Width, size.Height
                        - 2);
                    this.LabelText = Message;
                    trackerBallColor.Color = Thumb.Current.TrackerBallColor;
                    trackerBallColor.Width = 3;
                    sbBack.Color = trackerBallColor.Color;
                    dc.DrawEllipse(trackerBallColor, PointOfClick.X, YValue, Convert.ToInt32(Thumb.Current.TrackerBallSize), Convert.ToInt32(Thumb.Current.TrackerBallSize));
                    dc.FillEllipse(sbBack, PointOfClick.X, YValue, Convert.ToInt32(Thumb.Current.TrackerBallSize), Convert.ToInt32(Thumb.Current.TrackerBallSize));
                }
            }
            catch (Exception ex)
            {
                RCLogger.CreateLogMessage(GeneralEvents.Reference, this, Constants.TrackerBallDToDraw
                   + ex.ToString());

            }
            finally
            {
                if (sbBack != null)
                {
                    sbBack.Dispose();
                }
            }
            // 0 if MaxValue was not positive, the Y was not finite, or an exception occurred
            // before it was set.
            return YValue;
        }
        /// <summary>
        /// Draws the trackerball on the graph.
        /// </summary>
        /// <param name="dc"> Graphics object passed for drawing the trackerball.</param>
        /// <param name="index"> Index of the data point.</param>
        /// <param name="PointOfClick"> Position in which the current trackerball has to be drawn.</param>
        /// <param name="Handle"> Handle of the window. This is used to clear the trackerball drawing.</param>
        public void TrackerBallForPrice(Graphics dc, int index, Point PointOfClick, IntPtr Handle)
        {
            // Builds the label from the point's date and/or time plus its close, or the projected
            // close for future positions. It then maps that value to Y on a log or linear scale,
            // erases and recaptures the marker background, redraws the label and ring, and records
            // mouseDownPoint for the next erase.
            PointF PDrawing = new PointF();

            SolidBrush sbBack = null;
            SolidBrush sbFore = null;
            SolidBrush sbBorder = null;
            SolidBrush sbText = null;
            Pen trackBallColor = null;
            try
            {
                string Message = string.Empty;
                float ValueOfPoint = 0;
                int lastIndex = 0;
                float YValue;
                float ratio = 0;
                // The brushes and pen are created per call and released in the finally block,
                // including on the early returns.
                sbFore = new SolidBrush(Thumb.Current.TrackerBallColor);
                trackBallColor = new Pen(sbFore, 3);
                sbBorder = new SolidBrush(trackBallColor.Color);
                sbBack = new SolidBrush(Thumb.Current.ScreenMediumColor);
                sbText = new SolidBrush(Thumb.Current.TrackerBallColor);
                // With painting off or no base data, nothing is drawn and the previous marker
                // stays on screen.
                if (!this.IsTrackerBallPaint() || parent.ChartBaseData == null || parent.ChartBaseData.Count == 0)
                {
                    return;
                }
                // Positions past the base data count into futureDates from 1. With 100 bars, index
                // 100 gives lastIndex 1, read below as futureDates[0].
                if (index > parent.ChartBaseData.Count - 1)
                {
                    if (parent.futureDates.Count > 0)
                    {
                        lastIndex = index - (parent.ChartBaseData.Count - 1);
                    }
                }
                // Intraday labels show the date only, Weekly labels show date and time, and all
                // other chart types show the time only.
                if (parent.ChartData.ChartType == Constants.GraphDataType.Intraday)
                {
                    if (index > parent.ChartBaseData.Count - 1 && parent.futureDates.Count > 0)
                    {
                        int dateOfPoint = this.parent.futureDates[lastIndex - 1].Date;
                        Message = string.Concat(CommonFunctions.FormatDate(CommonFunctions.ToDate(dateOfPoint.ToString()), Constants.ShortDateFormat), Constants.SeperatorBracket);
                        ValueOfPoint = this.parent.futureDates[lastIndex - 1].ProjectedClose;
                        ValueOfPoint = Convert.ToSingle(ValueOfPoint.ToString());
                    }
                    else
                    {
                        int dateOfPoint1 = this.parent.ChartBaseData[index].Date;
                        Message = string.Concat(CommonFunctions.FormatDate(CommonFunctions.ToDate(dateOfPoint1.ToString()), Constants.ShortDateFormat), Constants.SeperatorBracket);
                        ValueOfPoint = this.parent.ChartBaseData[index].Close;
                        ValueOfPoint = Convert.ToSingle(ValueOfPoint.ToString());
                    }
                }
                else if (parent.ChartData.ChartType == Constants.GraphDataType.Weekly)
                {
                    if (index > parent.ChartBaseData.Count - 1 && parent.futureDates.Count > 0)
                    {
                        int dateOfPoint = this.parent.futureDates[lastIndex - 1].Date;
                        Message = string.Concat(CommonFunctions.FormatDate(CommonFunctions.ToDate(dateOfPoint.ToString()), Constants.ShortDateFormat), Constants.SeperatorBracket);
                        Message = string.Concat(Message, this.parent.futureDates[lastIndex - 1].Time.ToString(), Constants.SeperatorBracket);
                        ValueOfPoint = this.parent.futureDates[lastIndex - 1].ProjectedClose;
                        ValueOfPoint = Convert.ToSingle(ValueOfPoint.ToString());
                    }
                    else
                    {
                        int dateOfPoint1 = this.parent.ChartBaseData[index].Date;
                        Message = string.Concat(CommonFunctions.FormatDate(CommonFunctions.ToDate(dateOfPoint1.ToString()), Constants.ShortDateFormat), Constants.SeperatorBracket);
                        Message = string.Concat(Message, this.parent.ChartBaseData[index].Time.ToString(), Constants.SeperatorBracket);
                        ValueOfPoint = this.parent.ChartBaseData[index].Close;
                        ValueOfPoint = Convert.ToSingle(ValueOfPoint.ToString());
                    }
                }
                else
                {
                    // Only this branch rejects a negative index; the others let it reach the list
                    // indexer.
                    if (index < 0)
                    {
                        return;
                    }
                    if (index > parent.ChartBaseData.Count - 1 && parent.futureDates.Count > 0)
                    {
                        Message = string.Concat(this.parent.futureDates[lastIndex - 1].Time.ToString(), Constants.SeperatorBracket);
                        ValueOfPoint = this.parent.futureDates[lastIndex - 1].ProjectedClose;
                        ValueOfPoint = Convert.ToSingle(ValueOfPoint.ToString());
                    }
                    else
                    {
                        Message = string.Concat(this.parent.ChartBaseData[index].Time.ToString(), Constants.SeperatorBracket);
                        ValueOfPoint = this.parent.ChartBaseData[index].Close;
                        ValueOfPoint = Convert.ToSingle(ValueOfPoint.ToString());
                    }
                }
                // iscurrency selects the currency or plain decimal format for the appended close.
                if (parent.iscurrency)
                    Message = string.Concat(Message, ValueOfPoint.ToString(Constants.CurrencyFormat));
                else
                    Message = string.Concat(Message, ValueOfPoint.ToString(Constants.DecimalFormat));
                float YValue1;
                // Log scale maps log10 of the value between log10 of YMin and log10 of YMax. A
                // non-positive YMin is replaced by 0.01, since its log is undefined. Example: YMin
                // 10, YMax 1000 and plot height 280 give 140 pixels per decade, so a close of 100
                // sits 140 pixels above Bottom + ClientAreaTop.
                if (this.LogScale())
                {
                    double logminimum = 0.01;
                    if (this.YMin <= 0)
                        logminimum = 0.01;
                    else
                    {
                        logminimum = this.YMin;
                    }
                    logminimum = Math.Log10(logminimum);
                    float logmin = Convert.ToSingle(logminimum);
                    float logmaximum = Convert.ToSingle(Math.Log10(Convert.ToDouble(this.YMax)));

                    YValue1 = (this.ClientAreaHeight - recClientAreaLabel.Height) / (logmaximum - logmin);
                    ValueOfPoint = Convert.ToSingle(Math.Log10(Convert.ToDouble(ValueOfPoint)));
                    YValue = this.Bottom + this.ClientAreaTop - (ValueOfPoint - logmin == 0 ? 0 : (ValueOfPoint - logmin) * YValue1);
                }
                else
                {
                    // A zero range uses divisor 1 instead of dividing by zero.
                    ratio = (this.ClientAreaHeight - recClientAreaLabel.Height) / (MaxValue - MinValue == 0 ? 1 : (MaxValue - MinValue));
                    YValue = this.Bottom + this.ClientAreaTop - (ValueOfPoint - MinValue == 0 ? 0 : (ValueOfPoint - MinValue) * ratio);
                }
                trackBallColor.Color = ChartManager.TrackerBallShadeColor;
                if (this.TrackerBallImage != null)
                {
                    // mouseDownPoint was stored as Y - 1, so adding 1 here restores at Y - 2, the
                    // same spot the image was captured from.
                    dc.DrawImage(this.TrackerBallImage, mouseDownPoint.X - 2, mouseDownPoint.Y - 2 + 1);
                }
                this.TrackerBallImage = ChartManager.AddClippingToDraw(Handle, 0, 0, Convert.ToInt32(Thumb.Current.TrackerBallSize) + 5,
                    Convert.ToInt32(Thumb.Current.TrackerBallSize) + 5, PointOfClick.X - 2,
                    (int)(YValue - 2));
                SizeF size = dc.MeasureString(this.LabelText, fontLabel);
                // On the first call LabelText is null, so the new message supplies the length used
                // for the clearing position.
                if (this.LabelText == null)
                    this.LabelText = Message;
                PDrawing = new PointF((this.Right + this.ClientAreaLeft) / 2f + this.LabelText.Length / 2, this.tablehead);
                dc.FillRectangle(sbBack, PDrawing.X
                    , PDrawing.Y - 2, size.Width, size.Height - 2);
                // LabelText stores the message before the replacement below, so the stored text
                // keeps the original characters.
                this.LabelText = Message;
                trackBallColor.Color = Thumb.Current.TrackerBallColor;
                dc.DrawEllipse(trackBallColor, PointOfClick.X, YValue, Convert.ToInt32(Thumb.Current.TrackerBallSize), Convert.ToInt32(Thumb.Current.TrackerBallSize));
                dc.FillEllipse(sbBorder, PointOfClick.X, YValue, Convert.ToInt32(Thumb.Current.TrackerBallSize), Convert.ToInt32(Thumb.Current.TrackerBallSize));
                Message = Message.Replace(Constants.ValueTopDtypeDecimal, Constants.DecimalFormat);
                // The label's X uses the new message length, while the clearing rectangle above
                // used the old label length.
                dc.DrawString(Message, this.LabelFont, sbText, (this.Right + this.ClientAreaLeft) / 2f + Message.Length / 2, this.tablehead);
                // Saved so the next call can paint TrackerBallImage back over this marker.
                this.mouseDownPoint = new Point(PointOfClick.X, (int)(YValue - 1));
                return;
            }
            catch (IndexOutOfRangeException exc)
            {
                // All three handlers log and swallow the exception, so a failed draw leaves the
                // previous marker state in place.
                RCLogger.CreateLogMessage(GeneralEvents.Reference, this, Constants.TrackerBallCTosolationPrintText + exc.Message + Constants.SeperatorBracket + exc.StackTrace);
            }
            catch (ArgumentNullException ex)
            {
                RCLogger.CreateLogMessage(GeneralEvents.Reference, this, Constants.TrackerBallCTosolationPrintText + ex.Message + Constants.SeperatorBracket + ex.StackTrace);
            }
            catch (Exception ex)
            {
                RCLogger.CreateLogMessage(GeneralEvents.Reference, this, Constants.TrackerBallCTosolationPrintText + ex.Message + Constants.SeperatorBracket + ex.StackTrace);
            }
            finally
            {
                if (sbBack != null)
                {
                    sbBack.Dispose();
                }
                if (sbFore != null)
                {
                    sbFore.Dispose();
                }
                if (sbBorder != null)
                {
                    sbBorder.Dispose();
                }
                if (sbText != null)
                {
                    sbText.Dispose();
                }
                if (trackBallColor != null)
                {
                    trackBallColor.Dispose();
                }
            }
        }
    }
}
