/*
 * Draws text labels for four chart values (ColorAreaThreshold as "AB", MinimumY as "Min",
 * PreviousClosingPrice as "PC" and LTP) and works out whether a close-price series is rising at a
 * given index. Each label method picks a vertical position from the reference y `max`. It takes a
 * horizontal start from the x of the bar matching the setting's end date, or from a configured
 * right or middle placement. It then builds caption and/or value text from AppConfig flags and
 * draws only when the y falls inside the focus band, pulling text that would pass the parent's
 * width back to end at the right edge. The ref `data` and `measureString` parameters return the
 * last built text and its measured size to the caller. Exceptions are logged through GeneralEvents
 * and not rethrown.
 */
#region -- Using --

using System;
using System.Linq;
using System.Drawing;

using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using System.Drawing.Drawing2D;

#endregion

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphDesigner : IDisposable
    {

        #region -- Private Methods --

        /// <summary>
        /// Walks back from `index` through the PriceSeries closes to the nearest close that differs
        /// from the close at `index`. It sets `isRising` to true when that earlier close is lower
        /// and false when it is higher. Example: closes [5, 7, 9, 9] with index 3 skip positions 3
        /// and 2 (both 9), then find 7 &lt; 9 at position 1, so the result is rising. If GraphData
        /// is null, index is 0 or less, or index is past the end, `isRising` keeps the value the
        /// caller passed in.
        /// </summary>
        private void CheckPriceTrend(int index, ref bool isRising)
        {
            // Any exception is logged and swallowed, so the caller still gets `isRising` as it
            // stood before the failure.
            try
            {
                if (parent.GraphData != null)
                {
                    if (index > 0)
                    {
                        // A strict `Count > index` guarantees DataItems[index] exists before it is
                        // read.
                        if (parent.GraphData.PriceSeries.DataItems.Count > index)
                        {
                            // The walk starts at `index` itself, so the first pass always compares
                            // the current close with itself and simply steps back one place.
                            int position = index;
                            double current = parent.GraphData.PriceSeries.DataItems[index].Close;
                            // The loop stops once position reaches 0, so item 0 is never read.
                            // When every close from 1 to index equals the current close,
                            // `isRising` is left unchanged.
                            while (position > 0)
                            {
                                double previous = parent.GraphData.PriceSeries.DataItems[position].Close;
                                // Exact double equality: only identical closes are skipped, and
                                // any difference decides the trend.
                                if (previous == current)
                                {
                                    position--;
                                }
                                else
                                {
                                    if (previous < current)
                                    {
                                        // Rising means the nearest differing earlier close is
                                        // below the current one.
                                        isRising = true;
                                        break;
                                    }
                                    isRising = false;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (ArgumentOutOfRangeException ex)
            {
                GeneralEvents.Reference.LogError(this, "GraphDesigner.CheckPriceTrend : " + ex.Message);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, "GraphDesigner.CheckPriceTrend : " + ex.Message);
            }
        }

        /// <summary>
        /// Performs the same backward walk as CheckPriceTrend, but over the DataItems of `param`
        /// when it is a CompareChart. A `param` of any other type, a null list, index 0 or an index
        /// past the end leaves `isRising` unchanged.
        /// </summary>
        private void CheckCompareTrend(int index, ref bool isRising)
        {
            try
            {
                // The `as` cast yields null instead of throwing when `param` is some other type,
                // which the null check below then skips.
                CompareChart compareChart = param as CompareChart;
                if (compareChart != null)
                {
                    // Index 0 has no earlier close to compare against, so it is rejected together
                    // with a null list.
                    if (compareChart.DataItems != null && index > 0)
                    {
                        if (compareChart.DataItems.Count > index)
                        {
                            int position = index;
                            // As in the price version, position starts at `index`, so the first
                            // comparison is the close with itself.
                            double current = compareChart.DataItems[index].Close;
                            while (position > 0)
                            {
                                // Item 0 is never reached because the loop requires position > 0.
                                double previous = compareChart.DataItems[position].Close;
                                if (previous == current)
                                {
                                    position--;
                                }
                                else
                                {
                                    if (previous < current)
                                    {
                                        isRising = true;
                                        break;
                                    }
                                    isRising = false;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (ArgumentOutOfRangeException ex)
            {
                // Both catch blocks log the same message form, so an out-of-range read and any
                // other failure look alike in the log.
                GeneralEvents.Reference.LogError(this, "GraphDesigner.CheckCompareTrend : " + ex.Message);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, "GraphDesigner.CheckCompareTrend : " + ex.Message);
            }
        }

        /// <summary>
        /// Draws the ColorAreaThreshold label. `max` is the reference y, `TopValue` gates the
        /// right-edge fallback, and `data`/`measureString` come back holding the last text and its
        /// size. Unlike the other three label methods, it draws with the `aay` brush whenever text
        /// has to be pulled back from the right edge, and it applies no centering offset when the
        /// text fits.
        /// </summary>
        private void AddScrollBarValue(Graphics e, SolidBrush brush, ref SizeF measureString, ref string data, float max, float TopValue)
        {

            // The label is placed 20 pixels above the reference y (GDI+ y grows downward), e.g.
            // max 150 gives 130.
            float Ytemp = max - 20;

            if (parent.ColorAreaThreshold > parent.ColorAreaThreshold)
            {
                Ytemp = max + 2;
            }

            float left = 0;
            // The incoming `data` is measured before any text is built, so `measureString` matches
            // the caller's text even when the method returns early or draws nothing.
            measureString = e.MeasureString(data, fontLabel);
            // Without base data there is no bar to anchor the label to, so nothing is drawn. This
            // return sits outside the try block.
            if (parent.ChartBaseData == null)
                return;

            // Adds the LastBarTime offset to the end date and converts it to local time. The
            // format-and-parse round trip drops seconds, e.g. 10:15:42 becomes 10:15, so only a
            // bar whose Date equals that exact minute matches.
            DateTime lastBarTime = parent.GraphSetting.EndDate.Add(WinFormChartConstant.LastBarTime);
            lastBarTime = lastBarTime.ToLocalTime();
            DateTime lastBarDate = Convert.ToDateTime(lastBarTime.ToString("dd-MMM-yyyy HH:mm"));
            // When no bar matches, FirstOrDefault gives the default value and IndexOf then returns
            // -1 unless that value is in the list. The resulting index feeds GraphLocationX below.
            int maxLength = parent.ChartBaseData.IndexOf(parent.ChartBaseData.FirstOrDefault(item => item.Date == lastBarDate));

            // The label is anchored to the bar's x only when it is not centered and the chart is
            // not a line chart; otherwise `left` stays 0.
            if (!AppConfig.Instance.IsThresholdLabelCentered)
            {
                if (parent.GraphSetting.TypeOfchart != Pelralix.TradeTiger.Global.Constants.GraphDataType.LineChart)
                    left = parent.GraphLocationX(maxLength);
            }

            // Clamps a negative x, such as one produced from an index of -1, to the left edge.
            if (left < 0)
                left = 0;

            try
            {
                // Right placement overrides the bar anchor and starts 120 pixels before the right
                // edge, e.g. Width 800 gives 680. Middle placement uses half the width and ignores
                // the anchor, e.g. 400.
                if (AppConfig.Instance.IsThresholdLabelAtRight)
                    left = parent.Width - 120;
                else if (AppConfig.Instance.IsThresholdLabelAtMiddle)
                    left = parent.Width / 2f;

                // Three display modes are checked in order: caption plus value, caption only, then
                // value only. With neither flag set, nothing is drawn and `data` keeps its
                // incoming text.
                if (AppConfig.Instance.ShowThresholdLabelCaption && AppConfig.Instance.ShowThresholdLabelValue)
                {
                    // Text is drawn only when y lies strictly between FocusTopBoundary and
                    // FocusTopBoundary + FocusBoundaryHeight; both ends are excluded.
                    if ((Ytemp > this.FocusTopBoundary) && (Ytemp < this.FocusTopBoundary + FocusBoundaryHeight))
                    {
                        // Either branch builds "AB : " plus the threshold to two decimals and a
                        // trailing space, e.g. "AB : 101.50 ".
                        if (parent.iscurrency)
                            data = "AB : " + parent.ColorAreaThreshold.ToString("F2") + " ";
                        else
                            data = "AB : " + parent.ColorAreaThreshold.ToString("F2") + " ";

                        // The new text is measured again so the fit check below uses its width,
                        // not the incoming text's.
                        measureString = e.MeasureString(data, fontLabel);

                        // When the text fits strictly inside the width, it is drawn at `left` with
                        // the passed brush. If left + width equals Width exactly, neither branch
                        // draws.
                        if (((left + measureString.Width) < parent.Width))
                        {
                            e.DrawString(data, fontLabel, brush, left, Ytemp);
                        }
                        else if (((left + measureString.Width) > parent.Width) && (TopValue < parent.Width))
                        {
                            // Right-aligns text that would overflow, e.g. Width 800 and text 90
                            // wide give pos 710. This fallback runs only when TopValue < Width.
                            var pos = parent.Width - measureString.Width;
                            if (AppConfig.Instance.IsThresholdLabelCentered)
                            {
                                // When centered, half the text width is subtracted as well, so pos
                                // 710 becomes 665. A pos of exactly 0 gets no shift.
                                e.DrawString(data, fontLabel, aay, pos - (pos != 0 ? measureString.Width / 2 : 0), Ytemp);
                            }
                            else
                            {
                                e.DrawString(data, fontLabel, aay, pos, Ytemp);
                            }
                        }
                    }
                }
                else if (AppConfig.Instance.ShowThresholdLabelCaption)
                {
                    if ((Ytemp > this.FocusTopBoundary) && (Ytemp < this.FocusTopBoundary + FocusBoundaryHeight))
                    {
                        // In caption-only mode the text is just "AB", with no value.
                        data = "AB";
                        measureString = e.MeasureString(data, fontLabel);
                        if (((left + measureString.Width) < parent.Width))
                        {
                            e.DrawString(data, fontLabel, brush, left, Ytemp);
                        }
                        else if (((left + measureString.Width) > parent.Width) && (TopValue < parent.Width))
                        {
                            var pos = parent.Width - measureString.Width;
                            if (AppConfig.Instance.IsThresholdLabelCentered)
                            {
                                e.DrawString(data, fontLabel, aay, pos - (pos != 0 ? measureString.Width / 2 : 0), Ytemp);
                            }
                            else
                            {
                                e.DrawString(data, fontLabel, aay, pos, Ytemp);
                            }

                        }
                    }
                }
                else if (AppConfig.Instance.ShowThresholdLabelValue)
                {
                    if ((Ytemp > this.FocusTopBoundary) && (Ytemp < this.FocusTopBoundary + FocusBoundaryHeight))
                    {
                        // In value-only mode, currency charts keep the "AB : " prefix and trailing
                        // space, while others show the bare number, e.g. "101.50".
                        if (parent.iscurrency)
                            data = "AB : " + parent.ColorAreaThreshold.ToString("F2") + " ";
                        else
                            data = parent.ColorAreaThreshold.ToString("F2");

                        measureString = e.MeasureString(data, fontLabel);
                        if (((left + measureString.Width) < parent.Width))
                        {
                            e.DrawString(data, fontLabel, brush, left, Ytemp);
                        }
                        else if (((left + measureString.Width) > parent.Width) && (TopValue < parent.Width))
                        {
                            var pos = parent.Width - measureString.Width;
                            if (AppConfig.Instance.IsThresholdLabelCentered)
                            {
                                e.DrawString(data, fontLabel, aay, pos - (pos != 0 ? measureString.Width / 2 : 0), Ytemp);
                            }
                            else
                            {
                                e.DrawString(data, fontLabel, aay, pos, Ytemp);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any drawing or lookup failure inside the try is logged, and the label is skipped
                // for this paint.
                GeneralEvents.Reference.LogError(this, "GraphDesigner.AddScrollBarValue : " + ex.Message);
            }
        }

        /// <summary>
        /// Draws the MinimumY label. The label goes 2 pixels below the reference y, or 20 above
        /// when MinimumY is greater than ColorAreaThreshold. The passed brush is used for every
        /// draw, and the centered flag shifts the text left by half its width in both the fitting
        /// and the overflow case.
        /// </summary>
        private void MinScrollBarValue(Graphics e, SolidBrush brush, ref SizeF measureString, ref string data, float max, float TopValue)
        {
            try
            {
                // Example: with max 150 the default y is 152, and it becomes 130 when MinimumY
                // lies above the threshold.
                float ytemp = max + 2;
                if (this.parent.MinimumY > parent.ColorAreaThreshold)
                {
                    ytemp = max - 20;
                }
                float left = 0;

                // The caller's `data` is measured first, so `measureString` is valid even if no
                // mode flag is set.
                measureString = e.MeasureString(data, fontLabel);

                // The end-date bar lookup runs only on this path. A null ChartBaseData here
                // throws, and the exception is caught and logged below.
                if (!AppConfig.Instance.IsMinimumLabelCentered)
                {
                    if (parent.GraphSetting.TypeOfchart != Pelralix.TradeTiger.Global.Constants.GraphDataType.LineChart)
                    {
                        DateTime lastBarTime = parent.GraphSetting.EndDate.Add(WinFormChartConstant.LastBarTime);
                        lastBarTime = lastBarTime.ToLocalTime();
                        DateTime lastBarDate = Convert.ToDateTime(lastBarTime.ToString("dd-MMM-yyyy HH:mm"));
                        // A missing match gives an index of -1 (see AddScrollBarValue), and any
                        // negative x is clamped to 0 below.
                        int maxLength = parent.ChartBaseData.IndexOf(parent.ChartBaseData.FirstOrDefault(item => item.Date == lastBarDate));
                        left = parent.GraphLocationX(maxLength);
                    }
                }

                if (left < 0)
                    left = 0;

                // Right placement wins over middle placement. Both replace the bar anchor computed
                // above.
                if (AppConfig.Instance.IsMinimumLabelAtRight)
                    left = parent.Width - 120;
                else if (AppConfig.Instance.IsMinimumLabelAtMiddle)
                {
                    // Middle placement averages the right edge and the bar anchor, e.g. Width 800
                    // and left 600 give 700. Without an anchor it uses half the width, 400.
                    if (left > 0)
                    {
                        left = (parent.Width + left) / 2f;
                    }
                    else
                    {
                        left = parent.Width / 2f;
                    }
                }

                // A second clamp keeps the final start at 0 or more after placement.
                if (left < 0)
                    left = 0;

                // Caption plus value, caption only and value only are tried in that order; with
                // neither flag set, nothing is drawn.
                if (AppConfig.Instance.ShowMinimumLabelCaption && AppConfig.Instance.ShowMinimumLabelValue)
                {
                    // The label is drawn only when its y is strictly inside the focus band.
                    if ((ytemp > this.FocusTopBoundary) && (ytemp < this.FocusTopBoundary + FocusBoundaryHeight))
                    {
                        // Both branches produce "Min : " plus MinimumY to two decimals, e.g. "Min
                        // : 98.25 ".
                        if (parent.iscurrency)
                            data = "Min : " + parent.MinimumY.ToString("F2") + " ";
                        else
                            data = "Min : " + parent.MinimumY.ToString("F2") + " ";

                        measureString = e.MeasureString(data, fontLabel);
                        // Strict fit test: text ending exactly at Width is not drawn by either
                        // branch.
                        if (((left + measureString.Width) < parent.Width))
                        {
                            if (AppConfig.Instance.IsMinimumLabelCentered)
                            {
                                // Centering shifts the text left by half its width, e.g. left 400
                                // and width 60 draw at 370. At left 0 no shift is applied, so the
                                // text starts at 0 instead of a negative x.
                                e.DrawString(data, fontLabel, brush, left - (left != 0 ? measureString.Width / 2 : 0), ytemp);
                            }
                            else
                            {
                                e.DrawString(data, fontLabel, brush, left, ytemp);
                            }

                        }
                        else if (((left + measureString.Width) > parent.Width) && (TopValue < parent.Width))
                        {
                            // Overflowing text is moved to end at the right edge, and only while
                            // TopValue < Width.
                            var pos = parent.Width - measureString.Width;
                            if (AppConfig.Instance.IsMinimumLabelCentered)
                            {
                                e.DrawString(data, fontLabel, brush, pos - (pos != 0 ? measureString.Width / 2 : 0), ytemp);
                            }
                            else
                            {
                                e.DrawString(data, fontLabel, brush, pos, ytemp);
                            }
                        }
                    }
                }
                else if (AppConfig.Instance.ShowMinimumLabelCaption)
                {
                    if ((ytemp > this.FocusTopBoundary) && (ytemp < this.FocusTopBoundary + FocusBoundaryHeight))
                    {
                        // Caption-only mode draws just "Min".
                        data = "Min";
                        measureString = e.MeasureString(data, fontLabel);
                        if (((left + measureString.Width) < parent.Width))
                        {
                            if (AppConfig.Instance.IsMinimumLabelCentered)
                            {
                                e.DrawString(data, fontLabel, brush, left - (left != 0 ? measureString.Width / 2 : 0), ytemp);
                            }
                            else
                            {
                                e.DrawString(data, fontLabel, brush, left, ytemp);
                            }
                        }
                        else if (((left + measureString.Width) > parent.Width) && (TopValue < parent.Width))
                        {
                            var pos = parent.Width - measureString.Width;
                            if (AppConfig.Instance.IsMinimumLabelCentered)
                            {
                                e.DrawString(data, fontLabel, brush, pos - (pos != 0 ? measureString.Width / 2 : 0), ytemp);
                            }
                            else
                            {
                                e.DrawString(data, fontLabel, brush, pos, ytemp);
                            }

                        }
                    }
                }
                else if (AppConfig.Instance.ShowMinimumLabelValue)
                {
                    if ((ytemp > this.FocusTopBoundary) && (ytemp < this.FocusTopBoundary + FocusBoundaryHeight))
                    {
                        // Value-only text keeps the "Min : " prefix for currency charts and is the
                        // bare two-decimal number otherwise.
                        if (parent.iscurrency)
                            data = "Min : " + parent.MinimumY.ToString("F2") + " ";
                        else
                            data = parent.MinimumY.ToString("F2");

                        measureString = e.MeasureString(data, fontLabel);
                        if (((left + measureString.Width) < parent.Width))
                        {
                            if (AppConfig.Instance.IsMinimumLabelCentered)
                            {
                                e.DrawString(data, fontLabel, brush, left - (left != 0 ? measureString.Width / 2 : 0), ytemp);
                            }
                            else
                            {
                                e.DrawString(data, fontLabel, brush, left, ytemp);
                            }
                        }
                        else if (((left + measureString.Width) > parent.Width) && (TopValue < parent.Width))
                        {
                            var pos = parent.Width - measureString.Width;
                            if (AppConfig.Instance.IsMinimumLabelCentered)
                            {
                                e.DrawString(data, fontLabel, brush, pos - (pos != 0 ? measureString.Width / 2 : 0), ytemp);
                            }
                            else
                            {
                                e.DrawString(data, fontLabel, brush, pos, ytemp);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures, including a null ChartBaseData on the anchoring path, end here as a
                // log entry.
                GeneralEvents.Reference.LogError(this, "GraphDesigner.MinScrollBarValue : " + ex.Message);
            }
        }

        /// <summary>
        /// Draws the PreviousClosingPrice label with the same layout rules as MinScrollBarValue,
        /// using "PC" as its caption. Its color comes from PreviousCloseLabelColor. Unlike
        /// MinScrollBarValue, the bar lookup runs before any placement check, and no second clamp
        /// follows middle placement.
        /// </summary>
        private void PreviousCloseScrollBarValue(Graphics e, SolidBrush brush, ref SizeF measureString, ref string data, float max, float TopValue)
        {
            try
            {
                // The label goes 2 pixels below the reference y, or 20 above when
                // PreviousClosingPrice is greater than the threshold.
                float ytemp = max + 2;
                if (this.parent.PreviousClosingPrice > parent.ColorAreaThreshold)
                {
                    ytemp = max - 20;
                }
                float left = 0;
                // The brush is replaced locally from the configured color. Because `brush` is
                // passed by value, the caller's variable is not changed.
                brush = BrushFactory.GetColor(AppConfig.Instance.PreviousCloseLabelColor);

                // This lookup runs unconditionally, so a null ChartBaseData throws and the label
                // is skipped and logged even when the label is centered or the chart is a line
                // chart.
                DateTime lastBarTime = parent.GraphSetting.EndDate.Add(WinFormChartConstant.LastBarTime);
                lastBarTime = lastBarTime.ToLocalTime();
                DateTime lastBarDate = Convert.ToDateTime(lastBarTime.ToString("dd-MMM-yyyy HH:mm"));
                int maxLength = parent.ChartBaseData.IndexOf(parent.ChartBaseData.FirstOrDefault(item => item.Date == lastBarDate));
                // Only a non-centered label on a non-line chart starts at the last bar's x;
                // otherwise `left` starts at 0.
                if (!AppConfig.Instance.IsPreviousCloseLabelCentered)
                {
                    if (parent.GraphSetting.TypeOfchart != Pelralix.TradeTiger.Global.Constants.GraphDataType.LineChart)
                        left = parent.GraphLocationX(maxLength);
                }

                // Clamps a negative bar x, such as one from an index of -1, to the left edge
                // before placement.
                if (left < 0)
                    left = 0;

                // Right placement uses Width - 120. Middle placement averages Width with the
                // anchor, or uses Width / 2 when the anchor is 0.
                if (AppConfig.Instance.IsPreviousCloseLabelAtRight)
                    left = parent.Width - 120;
                else if (AppConfig.Instance.IsPreviousCloseLabelAtMiddle)
                {
                    if (left > 0)
                    {
                        left = (parent.Width + left) / 2f;
                    }
                    else
                    {
                        left = parent.Width / 2f;
                    }
                }

                // The three mode branches mirror MinScrollBarValue's; with neither flag set,
                // nothing is drawn.
                if (AppConfig.Instance.ShowPreviousCloseLabelCaption && AppConfig.Instance.ShowPreviousCloseLabelValue)
                {
                    if ((ytemp > this.FocusTopBoundary) && (ytemp < this.FocusTopBoundary + FocusBoundaryHeight))
                    {
                        // Both branches give "PC : " plus the price to two decimals and a trailing
                        // space.
                        if (parent.iscurrency)
                            data = "PC : " + parent.PreviousClosingPrice.ToString("F2") + " ";
                        else
                            data = "PC : " + parent.PreviousClosingPrice.ToString("F2") + " ";

                        measureString = e.MeasureString(data, fontLabel);
                        // The text is drawn in place only when it ends strictly before Width.
                        if (((left + measureString.Width) < parent.Width))
                        {
                            if (AppConfig.Instance.IsPreviousCloseLabelCentered)
                            {
                                // Centering subtracts half the text width unless left is exactly
                                // 0.
                                e.DrawString(data, fontLabel, brush, left - (left != 0 ? measureString.Width / 2 : 0), ytemp);
                            }
                            else
                            {
                                e.DrawString(data, fontLabel, brush, left, ytemp);
                            }
                        }
                        else if (((left + measureString.Width) > parent.Width) && (TopValue < parent.Width))
                        {
                            // Overflowing text is moved to end at the right edge, gated by
                            // TopValue < Width.
                            var pos = parent.Width - measureString.Width;
                            if (AppConfig.Instance.IsPreviousCloseLabelCentered)
                            {
                                e.DrawString(data, fontLabel, brush, pos - (pos != 0 ? measureString.Width / 2 : 0), ytemp);
                            }
                            else
                            {
                                e.DrawString(data, fontLabel, brush, pos, ytemp);
                            }
                        }
                    }
                }
                else if (AppConfig.Instance.ShowPreviousCloseLabelCaption)
                {
                    if ((ytemp > this.FocusTopBoundary) && (ytemp < this.FocusTopBoundary + FocusBoundaryHeight))
                    {
                        // Caption-only mode draws just "PC".
                        data = "PC";
                        measureString = e.MeasureString(data, fontLabel);
                        if (((left + measureString.Width) < parent.Width))
                        {
                            if (AppConfig.Instance.IsPreviousCloseLabelCentered)
                            {
                                e.DrawString(data, fontLabel, brush, left - (left != 0 ? measureString.Width / 2 : 0), ytemp);
                            }
                            else
                            {
                                e.DrawString(data, fontLabel, brush, left, ytemp);
                            }
                        }
                        else if (((left + measureString.Width) > parent.Width) && (TopValue < parent.Width))
                        {
                            var pos = parent.Width - measureString.Width;
                            if (AppConfig.Instance.IsPreviousCloseLabelCentered)
                            {
                                e.DrawString(data, fontLabel, brush, pos - (pos != 0 ? measureString.Width / 2 : 0), ytemp);
                            }
                            else
                            {
                                e.DrawString(data, fontLabel, brush, pos, ytemp);
                            }
                        }
                    }
                }
                else if (AppConfig.Instance.ShowPreviousCloseLabelValue)
                {
                    if ((ytemp > this.FocusTopBoundary) && (ytemp < this.FocusTopBoundary + FocusBoundaryHeight))
                    {
                        // Value-only text keeps the "PC : " prefix for currency charts and is the
                        // bare number otherwise.
                        if (parent.iscurrency)
                            data = "PC : " + parent.PreviousClosingPrice.ToString("F2") + " ";
                        else
                            data = parent.PreviousClosingPrice.ToString("F2");

                        measureString = e.MeasureString(data, fontLabel);
                        if (((left + measureString.Width) < parent.Width))
                        {
                            if (AppConfig.Instance.IsPreviousCloseLabelCentered)
                            {
                                e.DrawString(data, fontLabel, brush, left - (left != 0 ? measureString.Width / 2 : 0), ytemp);
                            }
                            else
                            {
                                e.DrawString(data, fontLabel, brush, left, ytemp);
                            }
                        }
                        else if (((left + measureString.Width) > parent.Width) && (TopValue < parent.Width))
                        {
                            var pos = parent.Width - measureString.Width;
                            if (AppConfig.Instance.IsPreviousCloseLabelCentered)
                            {
                                e.DrawString(data, fontLabel, brush, pos - (pos != 0 ? measureString.Width / 2 : 0), ytemp);
                            }
                            else
                            {
                                e.DrawString(data, fontLabel, brush, pos, ytemp);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including the unconditional lookup on null data, is logged here.
                GeneralEvents.Reference.LogError(this, "GraphDesigner.PreviousCloseScrollBarValue : " + ex.Message);
            }
        }

        /// <summary>
        /// Draws the LTP label with the same rules as PreviousCloseScrollBarValue, colored from
        /// LTPLabelColor and captioned "LTP". The label goes 20 pixels above the reference y when
        /// LTP exceeds ColorAreaThreshold and 2 pixels below otherwise, and it is drawn only inside
        /// the focus band.
        /// </summary>
        private void LTPValue(Graphics e, SolidBrush brush, ref SizeF measureString, ref string data, float max, float TopValue)
        {
            try
            {
                float ytemp = max + 2;

                // Example: with max 150 the label sits at 130 when LTP is above the threshold, and
                // at 152 otherwise.
                if (this.parent.LTP > parent.ColorAreaThreshold)
                {
                    ytemp = max - 20;
                }

                float left = 0;
                // The local brush replaces the passed one for every draw in this method; the
                // caller's brush variable is unaffected.
                brush = BrushFactory.GetColor(AppConfig.Instance.LTPLabelColor);

                DateTime lastBarTime = parent.GraphSetting.EndDate.Add(WinFormChartConstant.LastBarTime);
                lastBarTime = lastBarTime.ToLocalTime();
                DateTime lastBarDate = Convert.ToDateTime(lastBarTime.ToString("dd-MMM-yyyy HH:mm"));
                // The bar lookup runs regardless of placement flags, so null ChartBaseData always
                // ends in the catch block.
                int Length = parent.ChartBaseData.IndexOf(parent.ChartBaseData.FirstOrDefault(item => item.Date == lastBarDate));
                if (!AppConfig.Instance.IsLTPLabelCentered)
                {
                    if (parent.GraphSetting.TypeOfchart != Pelralix.TradeTiger.Global.Constants.GraphDataType.LineChart)
                        left = parent.GraphLocationX(Length);
                }

                // Negative anchors are clamped before right or middle placement is applied.
                if (left < 0)
                    left = 0;

                // Right placement starts 120 pixels before the right edge. Middle placement
                // averages the right edge and the anchor, e.g. Width 800 and anchor 600 give 700.
                if (AppConfig.Instance.IsLTPLabelAtRight)
                    left = parent.Width - 120;
                else if (AppConfig.Instance.IsLTPLabelAtMiddle)
                {
                    if (left > 0)
                    {
                        left = (parent.Width + left) / 2f;
                    }
                    else
                    {
                        left = parent.Width / 2f;
                    }
                }

                // Caption plus value is checked first, then caption only, then value only; with
                // neither flag set, nothing is drawn.
                if (AppConfig.Instance.ShowLTPLabelCaption && AppConfig.Instance.ShowLTPLabelValue)
                {
                    if ((ytemp > this.FocusTopBoundary) && (ytemp < this.FocusTopBoundary + FocusBoundaryHeight))
                    {
                        // Both branches give "LTP : " plus LTP to two decimals, e.g. "LTP : 104.10
                        // ".
                        if (parent.iscurrency)
                            data = "LTP : " + parent.LTP.ToString("F2") + " ";
                        else
                            data = "LTP : " + parent.LTP.ToString("F2") + " ";

                        measureString = e.MeasureString(data, fontLabel);

                        // Text ending exactly at Width matches neither branch and is not drawn.
                        if (((left + measureString.Width) < parent.Width))
                        {
                            if (AppConfig.Instance.IsLTPLabelCentered)
                            {
                                e.DrawString(data, fontLabel, brush, left - (left != 0 ? measureString.Width / 2 : 0), ytemp);
                            }
                            else
                            {
                                e.DrawString(data, fontLabel, brush, left, ytemp);
                            }
                        }
                        else if (((left + measureString.Width) > parent.Width) && (TopValue < parent.Width))
                        {
                            // Right-aligns overflowing text, e.g. Width 800 and text 100 wide give
                            // pos 700, or 650 when centered.
                            var pos = parent.Width - measureString.Width;
                            if (AppConfig.Instance.IsLTPLabelCentered)
                            {
                                e.DrawString(data, fontLabel, brush, pos - (pos != 0 ? measureString.Width / 2 : 0), ytemp);
                            }
                            else
                            {
                                e.DrawString(data, fontLabel, brush, pos, ytemp);
                            }
                        }
                    }
                }
                else if (AppConfig.Instance.ShowLTPLabelCaption)
                {
                    if ((ytemp > this.FocusTopBoundary) && (ytemp < this.FocusTopBoundary + FocusBoundaryHeight))
                    {
                        // Caption-only mode draws just "LTP".
                        data = "LTP";
                        measureString = e.MeasureString(data, fontLabel);
                        if (((left + measureString.Width) < parent.Width))
                        {
                            if (AppConfig.Instance.IsLTPLabelCentered)
                            {
                                e.DrawString(data, fontLabel, brush, left - (left != 0 ? measureString.Width / 2 : 0), ytemp);
                            }
                            else
                            {
                                e.DrawString(data, fontLabel, brush, left, ytemp);
                            }
                        }
                        else if (((left + measureString.Width) > parent.Width) && (TopValue < parent.Width))
                        {
                            var pos = parent.Width - measureString.Width;
                            if (AppConfig.Instance.IsLTPLabelCentered)
                            {
                                e.DrawString(data, fontLabel, brush, pos - (pos != 0 ? measureString.Width / 2 : 0), ytemp);
                            }
                            else
                            {
                                e.DrawString(data, fontLabel, brush, pos, ytemp);
                            }

                        }
                    }
                }
                else if (AppConfig.Instance.ShowLTPLabelValue)
                {
                    if ((ytemp > this.FocusTopBoundary) && (ytemp < this.FocusTopBoundary + FocusBoundaryHeight))
                    {
                        // Value-only text keeps the "LTP : " prefix for currency charts and is the
                        // bare two-decimal value otherwise.
                        if (parent.iscurrency)
                            data = "LTP : " + parent.LTP.ToString("F2") + " ";
                        else
                            data = parent.LTP.ToString("F2");

                        measureString = e.MeasureString(data, fontLabel);
                        if (((left + measureString.Width) < parent.Width))
                        {
                            if (AppConfig.Instance.IsLTPLabelCentered)
                            {
                                e.DrawString(data, fontLabel, brush, left - (left != 0 ? measureString.Width / 2 : 0), ytemp);
                            }
                            else
                            {
                                e.DrawString(data, fontLabel, brush, left, ytemp);
                            }
                        }
                        else if (((left + measureString.Width) > parent.Width) && (TopValue < parent.Width))
                        {
                            var pos = parent.Width - measureString.Width;
                            if (AppConfig.Instance.IsLTPLabelCentered)
                            {
                                e.DrawString(data, fontLabel, brush, pos - (pos != 0 ? measureString.Width / 2 : 0), ytemp);
                            }
                            else
                            {
                                e.DrawString(data, fontLabel, brush, pos, ytemp);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged, and the LTP label is simply absent for this paint.
                GeneralEvents.Reference.LogError(this, "GraphDesigner.LTPValue : " + ex.Message);
            }
        }
        #endregion
    }
}
