/*
 * Draws the chart's time-axis labels, tick marks and dashed period separators, forwards
 * mouse-downs on live charts to the price polyline, switches corporate-action adjustment on or off
 * and draws corporate-action markers. DrawATickDateTime walks the visible candle range from
 * chartData and picks a labelling scheme from oIntervalType: day and hour for OneD and FiveD, year
 * for Max, and dates or month-year for the longer intervals. Dashed separators go onto the ez
 * canvas. AdjustCorpAction clears the existing markers and buffered actions, sets
 * GraphKey.AdjustedCorpAction and reloads the data. It also sets ey, which DrawCorporateActions
 * reads to show a one-time message when the visible range has no corporate actions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.WpfChart.Factory;
using Pelralix.TradeTiger.WpfChart.PolyLine;
using Pelralix.TradeTiger.Indicators;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows;
using System.Collections;
using System.Reflection;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.WpfChart
{
    public partial class ChartContainer : UserControl
    {
        /// <summary>
        /// Every branch places candle k of the visible range at the centre of its slot, x = i *
        /// TickSpace - TickSpace / 2, with i counting from 1. With TickSpace 10 the first candle
        /// sits at 5 and the second at 15. A label is drawn only when x lies past y plus a small
        /// gap, where y is the estimated right edge of the previous label, so crowded labels are
        /// skipped. Any exception in any branch ends the whole method and is only logged.
        /// </summary>
        private void DrawATickDateTime()
        {
            try
            {
                // Returning on an empty buffer keeps the ElementAt calls below from running
                // against no data.
                if (ChartDataBuffer.Instance.TickData(GraphKey).Count() == 0)
                {
                    return;
                }

                double xTimePosition;
                // intLastCandleTime holds the number parsed from the first two characters of the
                // current tick's strTime. intPreviousCandleTime holds that number as it was at the
                // last label, so a time label is written only when the number changes.
                long intLastCandleTime = 0, intPreviousCandleTime = 0;
                // y is the estimated right edge of the last label drawn. A candle whose x is not
                // past y plus the gap gets no label.
                double y = 0;
                // i is shared by the branches and advances once per visible candle, even when that
                // candle is skipped, so x stays tied to the candle's slot.
                int i = 1;
                TextBlock txtTime = null;
                Line lineProprty = null, lineMarker = null;
                int tickDate;

                // OneD labels the first candle of each new day with a full date plus time and
                // labels every later change in intLastCandleTime with the time alone.
                if (oIntervalType == MyConstant.GraphIntervalType.OneD)
                {
                    // minute holds a day number, not a minute: characters 6–7 of an 8-digit iTime,
                    // or ExchangeSlaveTime.Day when iTime has any other length. minutePrivios is
                    // the last day seen and drives the separators. minuteLast is the last day
                    // given a label.
                    int minute = 0, minuteLast = 0, minutePrivios = 0;
                    string strDisplayDateTime = "", strPreviouDateTime = "";

                    // LastVisibleItem is inclusive, so the loop covers both ends of the visible
                    // range.
                    for (int intCandle = chartData.FirstVisibleItem; intCandle <= chartData.LastVisibleItem; intCandle++)
                    {
                        // When the index runs past the buffer, the values from the previous candle
                        // are kept and only x moves on.
                        if (intCandle < ChartDataBuffer.Instance.TickData(GraphKey).Count())
                        {
                            string strTickTime = ChartDataBuffer.Instance.TickData(GraphKey).ElementAt(intCandle).strTime;
                            tickDate = ChartDataBuffer.Instance.TickData(GraphKey).ElementAt(intCandle).iTime;
                            // A tick with an iTime of any length other than 8 is treated as
                            // belonging to the exchange's current day.
                            if (tickDate.ToString().Length != 8)
                            {
                                minute = MarketData.ExchangeSlaveTime.Day;
                            }
                            else
                            {
                                tickDate = ChartDataBuffer.Instance.TickData(GraphKey).ElementAt(intCandle).iTime;
                                minute = Convert.ToInt32(tickDate.ToString().Substring(6, 2));
                            }

                            if (!string.IsNullOrEmpty(strTickTime))
                            {
                                // Convert.ToInt64 throws on non-numeric characters, and the outer
                                // catch then stops all axis drawing. An empty strTime leaves the
                                // previous value in place.
                                intLastCandleTime = Convert.ToInt64(strTickTime.Substring(0, 2));
                            }
                        }

                        xTimePosition = i * TickSpace - (TickSpace / 2);
                        i++;

                        // A change of day draws a dashed separator at the left edge of the slot (x
                        // - TickSpace / 2). It runs from 18 units below the top of grdCenter
                        // (negative Y) down to 5, so it crosses the plot area. Separators are
                        // drawn before the spacing test, so they are never thinned out.
                        if (minutePrivios != minute)
                        {
                            minutePrivios = minute;
                            // Until the first day label has set minuteLast, day changes draw no
                            // separator, so the left edge of the chart gets no dashed line.
                            if (minuteLast != 0)
                            {
                                lineMarker = new Line()
                                {
                                    Stroke = SystemColors.ControlDarkBrush,
                                    StrokeDashArray = new DoubleCollection() { 10 },
                                    X1 = xTimePosition - TickSpace / 2,
                                    Y1 = -grdCenter.ActualHeight + 18,
                                    X2 = xTimePosition - TickSpace / 2,
                                    Y2 = 5

                                };
                                ez.Children.Add(lineMarker);
                                int cfChartTickI = ez.Children.IndexOf(lineMarker);
                            }
                        }

                        // The gap is the previous label's length times 5 / 2 in integer
                        // arithmetic, or 5 when there is none. For a 10-character label: 10 * 5 /
                        // 2 = 25.
                        double newTxtWidth = strPreviouDateTime.Length > 0 ? (strPreviouDateTime.Length) * 5 / 2 : 5;
                        if (xTimePosition <= (y + newTxtWidth))
                        {
                            continue;
                        }

                        string strCandleTime = intLastCandleTime.ToString();

                        // A new day takes priority over a new time, so the first candle of a day
                        // always gets the full form.
                        if (minute != minuteLast)
                        {
                            // The label is iTime formatted through MarketData.ToDate with the
                            // pattern "yyyyMMdd", then a space and the two-character time number.
                            strDisplayDateTime = MarketData.ToDate(Convert.ToString(ChartDataBuffer.Instance.TickData(GraphKey).ElementAt(intCandle).iTime), "yyyyMMdd") + " " + strCandleTime;

                            txtTime = new TextBlock()
                            {
                                Text = strDisplayDateTime,
                                FontSize = 11,
                                FontFamily = ThemesManagement.GetThemeItem(MyConstant.FontFamilyInUserControl),
                                FontWeight = (FontWeight)ClassConvertor.FontValueChart(SecondLevel.MainViewModel.GetDockcontroller.ControlTheme)
                            };
                            // The width estimate is the character count times the block's
                            // ActualWidth, and y advances to x plus that amount.
                            double txtWidth = txtTime.Text.Length * txtTime.ActualWidth;
                            y = xTimePosition + (int)txtWidth;

                            // Full-date labels are pinned to the left edge of the axis canvas
                            // rather than to the candle's x.
                            Canvas.SetLeft(txtTime, 0);
                            Canvas.SetTop(txtTime, 5);

                            lineProprty = new Line()
                            {
                                Stroke = SystemColors.ControlDarkBrush,
                                X1 = 0,
                                Y1 = 0,
                                X2 = 0,
                                Y2 = 5,
                                StrokeThickness = 3
                            };

                            int cfChartTickM = fa.Children.IndexOf(txtTime);
                            int cfChartTickA = fa.Children.IndexOf(lineProprty);
                            // Recording both the day and the time number prevents the same day or
                            // hour from being labelled again on the next candle.
                            minuteLast = minute;
                            intPreviousCandleTime = intLastCandleTime;
                        }
                        else if (intLastCandleTime != intPreviousCandleTime)
                        {
                            txtTime = new TextBlock()
                            {
                                Text = strCandleTime,
                                FontSize = 11,
                                FontFamily = ThemesManagement.GetThemeItem(MyConstant.FontFamilyInUserControl),
                                FontWeight = (FontWeight)ClassConvertor.FontValueChart(SecondLevel.MainViewModel.GetDockcontroller.ControlTheme)
                            };

                            // Time-only labels are shifted 7 units left of the candle centre so
                            // the text sits roughly over its tick.
                            Canvas.SetLeft(txtTime, xTimePosition - 7);
                            Canvas.SetTop(txtTime, 5);

                            lineProprty = new Line()
                            {
                                Stroke = SystemColors.ControlDarkBrush,
                                X1 = xTimePosition,
                                Y1 = 0,
                                X2 = xTimePosition,
                                Y2 = 5,
                                StrokeThickness = 2
                            };

                            int cfChartTickT = fa.Children.IndexOf(txtTime);
                            int cfChartTickC = fa.Children.IndexOf(lineProprty);
                            intPreviousCandleTime = intLastCandleTime;
                            double txtWidth = txtTime.Text.Length * txtTime.ActualWidth;
                            y = xTimePosition + (int)txtWidth;
                        }
                    }
                }

                // FiveD starts a new if chain, so the OneD branch above and this chain are tested
                // on their own. Max and the longer intervals attach to this chain as else-if
                // branches.
                if (oIntervalType == MyConstant.GraphIntervalType.FiveD)
                {
                    // mn is the day of the current candle, prev is the last day seen (used for
                    // separators) and dt is the last day given a label.
                    int mn = 0, dt = 0, prev = 0;
                    string strPreviouDateTime = "", strDisplayDateTime = "";
                    // DateVisible is true only until the first day label is placed, which pins
                    // that label and its tick to x = 0.
                    bool DateVisible = true;

                    for (int intCandle = chartData.FirstVisibleItem; intCandle <= chartData.LastVisibleItem; intCandle++)
                    {
                        if (intCandle < ChartDataBuffer.Instance.TickData(GraphKey).Count())
                        {
                            string strTickTime = ChartDataBuffer.Instance.TickData(GraphKey).ElementAt(intCandle).strTime;
                            tickDate = ChartDataBuffer.Instance.TickData(GraphKey).ElementAt(intCandle).iTime;
                            if (tickDate.ToString().Length != 8)
                            {
                                mn = MarketData.ExchangeSlaveTime.Day;
                            }
                            else
                            {
                                tickDate = ChartDataBuffer.Instance.TickData(GraphKey).ElementAt(intCandle).iTime;
                                mn = Convert.ToInt32(tickDate.ToString().Substring(6, 2));
                            }

                            if (!string.IsNullOrEmpty(strTickTime))
                            {
                                intLastCandleTime = Convert.ToInt64(strTickTime.Substring(0, 2));
                            }
                        }

                        xTimePosition = i * TickSpace - (TickSpace / 2);
                        i++;
                        if (prev != mn)
                        {
                            prev = mn;
                            // YMAx is the top of the separator, 18 units below the top of
                            // grdCenter. It is checked for NaN before use.
                            double YMAx = -grdCenter.ActualHeight + 18;

                            // dt stays 0 until the first day label, so no separator is drawn ahead
                            // of the first labelled day.
                            if (dt != 0)
                            {
                                if (!double.IsNaN(YMAx))
                                {
                                    lineMarker = new Line()
                                    {
                                        Stroke = SystemColors.ControlDarkBrush,
                                        StrokeDashArray = new DoubleCollection() { 10 },
                                        X1 = xTimePosition - TickSpace / 2,
                                        Y1 = YMAx,
                                        X2 = xTimePosition - TickSpace / 2,
                                        Y2 = 5

                                    };
                                    ez.Children.Add(lineMarker);
                                    int cfChartTickI = ez.Children.IndexOf(lineMarker);
                                }
                            }
                        }

                        double newTxtWidth = strPreviouDateTime.Length > 0 ? (strPreviouDateTime.Length) * 5 / 2 : 5;

                        // A skipped candle keeps dt unchanged, so the next candle that passes the
                        // spacing test still counts as a new day and gets the full label.
                        if (xTimePosition <= (y + newTxtWidth))
                        {
                            continue;
                        }

                        if (mn != dt)
                        {
                            // The label is the day padded to two digits, a space and the time
                            // number. Day 5 with a time number of 9 gives "05 9".
                            strDisplayDateTime = mn.ToString("00") + " " + intLastCandleTime.ToString();
                            // Storing the label widens the spacing gap used for the next candles
                            // to its length times 5 / 2.
                            strPreviouDateTime = strDisplayDateTime;
                            txtTime = new TextBlock()
                            {
                                Text = strDisplayDateTime,
                                FontSize = 11,
                                FontFamily = ThemesManagement.GetThemeItem(MyConstant.FontFamilyInUserControl),
                                FontWeight = (FontWeight)ClassConvertor.FontValueChart(SecondLevel.MainViewModel.GetDockcontroller.ControlTheme)
                            };

                            // After the first label, day labels are centred on the candle at 2.5
                            // units per character. A 4-character label at x = 105 starts at 105 -
                            // 10 = 95.
                            double txtLeft = DateVisible ? 0 : xTimePosition - strDisplayDateTime.Length * 5 / 2;

                            lineProprty = new Line()
                            {
                                Stroke = SystemColors.ControlDarkBrush,
                                X1 = DateVisible ? 0 : xTimePosition,
                                Y1 = 0,
                                X2 = DateVisible ? 0 : xTimePosition,
                                Y2 = 5,
                                StrokeThickness = 2
                            };
                            // Clearing DateVisible here means only the first day label on screen
                            // is pinned to the left edge.
                            DateVisible = false;

                            Canvas.SetLeft(txtTime, txtLeft);
                            Canvas.SetTop(txtTime, 5);

                            int cfChartTickU = fa.Children.IndexOf(txtTime);
                            int cfChartTickR = fa.Children.IndexOf(lineProprty);
                            dt = mn;
                            intPreviousCandleTime = intLastCandleTime;
                            double txtWidth = txtTime.Text.Length * txtTime.ActualWidth;
                            y = xTimePosition + (int)txtWidth;
                        }
                        else if (intLastCandleTime != intPreviousCandleTime)
                        {
                            string strCandleTime = intLastCandleTime.ToString();
                            txtTime = new TextBlock()
                            {
                                Text = strCandleTime,
                                FontSize = 11,
                                FontFamily = ThemesManagement.GetThemeItem(MyConstant.FontFamilyInUserControl),
                                FontWeight = (FontWeight)ClassConvertor.FontValueChart(SecondLevel.MainViewModel.GetDockcontroller.ControlTheme)
                            };

                            Canvas.SetLeft(txtTime, xTimePosition - 7);
                            Canvas.SetTop(txtTime, 5);

                            lineProprty = new Line()
                            {
                                Stroke = SystemColors.ControlDarkBrush,
                                X1 = xTimePosition,
                                Y1 = 0,
                                X2 = xTimePosition,
                                Y2 = 5,
                                StrokeThickness = 2
                            };

                            int cfChartTickB = fa.Children.IndexOf(txtTime);
                            int cfChartTickV = fa.Children.IndexOf(lineProprty);
                            intPreviousCandleTime = intLastCandleTime;
                            double txtWidth = txtTime.Text.Length * txtTime.ActualWidth;
                            y = xTimePosition + (int)txtWidth;
                        }
                    }
                }
                else if (oIntervalType == MyConstant.GraphIntervalType.Max)
                {
                    int dtYearLast = -1, dtYear;

                    for (int intCandle = chartData.FirstVisibleItem; intCandle <= chartData.LastVisibleItem; intCandle++)
                    {
                        tickDate = ChartDataBuffer.Instance.TickData(GraphKey).ElementAt(intCandle).iTime;
                        string tmpdt = tickDate.ToString();
                        // The year comes from the first four characters of iTime as a string.
                        // Formatting with "00" leaves a four-digit year unchanged.
                        dtYear = Convert.ToInt32(tmpdt.Substring(0, 4));

                        xTimePosition = i * TickSpace - (TickSpace / 2);
                        i++;

                        // This branch uses a fixed gap of 5 past the last label's right edge.
                        if (xTimePosition <= (y + 5))
                        {
                            continue;
                        }

                        string strDisplayDateTime = "";
                        if (dtYear != dtYearLast)
                        {
                            strDisplayDateTime = dtYear.ToString("00");
                            txtTime = new TextBlock()
                            {
                                Text = strDisplayDateTime,
                                FontSize = 11,
                                FontFamily = ThemesManagement.GetThemeItem(MyConstant.FontFamilyInUserControl),
                                FontWeight = (FontWeight)ClassConvertor.FontValueChart(SecondLevel.MainViewModel.GetDockcontroller.ControlTheme)
                            };

                            // Year labels start 14 units left of the candle so the text spans its
                            // tick.
                            Canvas.SetLeft(txtTime, xTimePosition - 14);
                            Canvas.SetTop(txtTime, 5);

                            lineProprty = new Line()
                            {
                                Stroke = SystemColors.ControlDarkBrush,
                                X1 = xTimePosition,
                                Y1 = 0,
                                X2 = xTimePosition,
                                Y2 = 5,
                                StrokeThickness = 2
                            };

                            int cfChartTickS = fa.Children.IndexOf(txtTime);
                            int cfChartTickG = fa.Children.IndexOf(lineProprty);
                            intPreviousCandleTime = intLastCandleTime;
                            dtYearLast = dtYear;
                            y = xTimePosition + txtTime.ActualWidth * strDisplayDateTime.Length;
                        }
                    }
                }
                else if (oIntervalType == MyConstant.GraphIntervalType.Weekly || oIntervalType == MyConstant.GraphIntervalType.Monthly || oIntervalType == MyConstant.GraphIntervalType.Yearly || oIntervalType == MyConstant.GraphIntervalType.Quaterly || oIntervalType == MyConstant.GraphIntervalType.TDY)
                {
                    int dtMonth = 0, dtYear = 0, labelCount = 0;
                    string strPreviouDateTime = "", strDisplayDateTime = "";
                    bool DateVisible = true;

                    for (int intCandle = chartData.FirstVisibleItem; intCandle <= chartData.LastVisibleItem; intCandle++)
                    {
                        strDisplayDateTime = "";
                        tickDate = ChartDataBuffer.Instance.TickData(GraphKey).ElementAt(intCandle).iTime;
                        string tmpdt = tickDate.ToString();
                        // Padding to 8 characters keeps the substrings aligned when iTime has only
                        // 7 digits. 1234567 becomes "01234567", which gives year "12" and month
                        // "34".
                        tmpdt = tmpdt.PadLeft(8, '0');

                        // Only the two-digit year (characters 2–3) and the month (characters 4–5)
                        // are kept for MonYear and the month checks below.
                        dtYear = Convert.ToInt32(tmpdt.Substring(2, 2));
                        dtMonth = Convert.ToInt32(tmpdt.Substring(4, 2));

                        xTimePosition = i * TickSpace - (TickSpace / 2);
                        i++;
                        // The gap is the previous label's length times 5 / 2, so an empty previous
                        // label allows any x past y.
                        if (xTimePosition > (y + (strPreviouDateTime.Length * 5 / 2)))
                        {
                            // When slots are 2 units or narrower, the first label shows the full
                            // date and later ones show month and year from MonYear, to keep labels
                            // short.
                            if (TickSpace <= 2)
                            {
                                // This TextBlock, holding MarketData.DateLastMonth, is built only
                                // so its ActualWidth can be read for the y estimate. The label
                                // actually drawn is built further down.
                                txtTime = new TextBlock()
                                {
                                    Text = MarketData.DateLastMonth,
                                    FontFamily = ThemesManagement.GetThemeItem(MyConstant.FontFamilyInUserControl)
                                };
                                if (labelCount == 0)
                                {
                                    strDisplayDateTime = MarketData.ToDate(tmpdt, "yyyyMMdd");
                                }
                                else
                                {
                                    strDisplayDateTime = MonYear(dtMonth, dtYear);
                                }
                                y = xTimePosition + txtTime.ActualWidth * strDisplayDateTime.Length;

                                // Monthly candles get a short 4-unit tick at each labelled
                                // position. Weekly candles get one only when the month is 6 or 12.
                                if (oIntervalType == MyConstant.GraphIntervalType.Monthly)
                                {
                                    lineProprty = new Line()
                                    {
                                        Stroke = SystemColors.ControlDarkBrush,
                                        X1 = xTimePosition,
                                        Y1 = 0,
                                        X2 = xTimePosition,
                                        Y2 = 4
                                    };

                                    int cfChartTickS = fa.Children.IndexOf(lineProprty);
                                }

                                if (oIntervalType == MyConstant.GraphIntervalType.Weekly && (dtMonth == 6 || dtMonth == 12))
                                {
                                    lineProprty = new Line()
                                    {
                                        Stroke = SystemColors.ControlDarkBrush,
                                        X1 = xTimePosition,
                                        Y1 = 0,
                                        X2 = xTimePosition,
                                        Y2 = 4
                                    };

                                    int cfChartTickG = fa.Children.IndexOf(lineProprty);
                                }
                            }
                            else
                            {
                                // With wider slots, every label is the full date formatted from
                                // the padded iTime.
                                txtTime = new TextBlock()
                                {
                                    Text = MarketData.DateLastMonth,
                                    FontFamily = ThemesManagement.GetThemeItem(MyConstant.FontFamilyInUserControl)
                                };
                                strDisplayDateTime = MarketData.ToDate(tmpdt, "yyyyMMdd");
                                y = xTimePosition + txtTime.ActualWidth * strDisplayDateTime.Length;

                                if (oIntervalType == MyConstant.GraphIntervalType.Monthly)
                                {
                                    lineProprty = new Line()
                                    {
                                        Stroke = SystemColors.ControlDarkBrush,
                                        X1 = xTimePosition,
                                        Y1 = 0,
                                        X2 = xTimePosition,
                                        Y2 = 4
                                    };

                                    int cfChartTickF = fa.Children.IndexOf(lineProprty);
                                }

                                if (oIntervalType == MyConstant.GraphIntervalType.Weekly)
                                {
                                    if (dtMonth == 6 || dtMonth == 12)
                                    {
                                        lineProprty = new Line()
                                        {
                                            Stroke = SystemColors.ControlDarkBrush,
                                            X1 = xTimePosition,
                                            Y1 = 0,
                                            X2 = xTimePosition,
                                            Y2 = 4

                                        };

                                        int cfChartTickE = fa.Children.IndexOf(lineProprty);
                                    }
                                }

                                // When slots are wider than 50 units, DateVisible is cleared
                                // before the label is placed, so even the first label sits at its
                                // candle's x instead of at 0.
                                if (TickSpace > 50)
                                {
                                    DateVisible = false;
                                }

                            }

                            // A label is built only when the date text is non-empty.
                            if (!string.IsNullOrEmpty(strDisplayDateTime))
                            {
                                strPreviouDateTime = strDisplayDateTime;
                                txtTime = new TextBlock()
                                {
                                    Text = strDisplayDateTime,
                                    FontFamily = ThemesManagement.GetThemeItem(MyConstant.FontFamilyInUserControl),
                                    FontSize = 11,
                                    FontWeight = (FontWeight)ClassConvertor.FontValueChart(SecondLevel.MainViewModel.GetDockcontroller.ControlTheme)
                                };

                                // The first label is pinned to x = 0 while DateVisible holds.
                                // Later labels start at the candle's x.
                                double txtLeft = DateVisible ? 0 : xTimePosition;

                                // A NaN or infinite x, as from a non-finite TickSpace, ends the
                                // whole method, so the Monthly separator pass below does not run
                                // either.
                                if (double.IsNaN(xTimePosition) || double.IsInfinity(xTimePosition))
                                {
                                    return;
                                }

                                lineProprty = new Line()
                                {
                                    Stroke = SystemColors.ControlDarkBrush,
                                    X1 = xTimePosition,
                                    Y1 = 0,
                                    X2 = xTimePosition,
                                    Y2 = 5,
                                    StrokeThickness = 2
                                };

                                Canvas.SetLeft(txtTime, txtLeft);
                                Canvas.SetTop(txtTime, 5);

                                int cfChartTickD = fa.Children.IndexOf(txtTime);
                                int cfChartTickW = fa.Children.IndexOf(lineProprty);
                                intPreviousCandleTime = intLastCandleTime;
                            }

                            // After the first candle that clears the spacing test, DateVisible is
                            // always false, so at most one label is pinned to the left edge.
                            DateVisible = false;
                            // labelCount counts candles that passed the spacing test, and the
                            // MonYear form is used only once it is non-zero.
                            labelCount++;
                        }

                    }
                }


                // A second pass for Monthly draws dashed separators at year boundaries, on top of
                // the labels drawn above.
                if (oIntervalType == MyConstant.GraphIntervalType.Monthly)
                {
                    int dtYearLast = -1, dtMonth = 0, dtYear = 0;

                    // i is reset and then incremented before x is computed, so each candle gets
                    // the same x as in the labelling pass: the first candle still lands at
                    // TickSpace / 2.
                    i = 0;
                    for (int intCandle = chartData.FirstVisibleItem; intCandle <= chartData.LastVisibleItem; intCandle++)
                    {
                        tickDate = ChartDataBuffer.Instance.TickData(GraphKey).ElementAt(intCandle).iTime;
                        string tmpdt = tickDate.ToString();
                        tmpdt = tmpdt.PadLeft(8, '0');

                        dtYear = Convert.ToInt32(tmpdt.Substring(2, 2));
                        dtMonth = Convert.ToInt32(tmpdt.Substring(4, 2));

                        i++;
                        xTimePosition = i * TickSpace - (TickSpace / 2);
                        // A separator is drawn at each January whose two-digit year differs from
                        // the last one marked. dtYearLast starts at -1, so the first such January
                        // qualifies. The very first visible candle (i == 1) is excluded so no line
                        // is drawn at the left edge.
                        if (dtYear != dtYearLast && dtMonth == 1 && i != 1)
                        {
                            // The separator's top depends on grdCenter's height. A non-finite
                            // value ends the method instead of adding a line with invalid
                            // coordinates.
                            if (double.IsNaN(-grdCenter.ActualHeight + 18) || double.IsInfinity(-grdCenter.ActualHeight + 18))
                            {
                                return;
                            }
                            lineMarker = new Line()
                            {
                                Stroke = SystemColors.ControlDarkBrush,
                                StrokeDashArray = new DoubleCollection() { 10 },
                                X1 = xTimePosition - (TickSpace / 2),
                                Y1 = -grdCenter.ActualHeight + 18,
                                X2 = xTimePosition - (TickSpace / 2),
                                Y2 = 5

                            };
                            ez.Children.Add(lineMarker);
                            int cfChartTickE = ez.Children.IndexOf(lineMarker);
                            dtYearLast = dtYear;

                        }
                    }
                }
            }
            catch (Exception e)
            {
                ClassErrorLog.WriteLog(GeneralEvents.Reference, MethodBase.GetCurrentMethod().Name, e);
            }
        }
        /// <summary>
        /// Forwards the stored mouse-down position to the HLCV polyline's Mouse_Down, but only when
        /// the current or previous chart type is LIVE, MouseDownInfo is set and that chart entry is
        /// a cPolyLine. When GraphKey's text is "NONE", the chart is reset instead.
        /// </summary>
        private void OnChartMouseDown()
        {
            try
            {
                if (!string.Equals(GraphKey.ToString(), "NONE"))
                {
                    if (oChartTypePrev == WPFChartConstants.ChartTypes.LIVE || oChartType == WPFChartConstants.ChartTypes.LIVE)
                    {
                        if (MouseDownInfo != null)
                        {
                            if (DicICharts.ContainsKey(WPFChartConstants.HLCVPolyChart))
                            {
                                if (DicICharts[WPFChartConstants.HLCVPolyChart] is cPolyLine)
                                {
                                    (DicICharts[WPFChartConstants.HLCVPolyChart] as cPolyLine).Mouse_Down(MouseDownInfo.Position);
                                }
                            }
                        }
                    }
                }
                else
                {
                    ResetChart();
                }
            }
            catch (Exception ex)
            {
                ClassErrorLog.WriteLog(GeneralEvents.Reference, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        /// <summary>
        /// Removes the drawn corporate-action markers and the buffered actions before changing the
        /// flag, so neither stale markers nor stale data survive the switch.
        /// GraphKey.AdjustedCorpAction becomes 1 or 0. ey is set only when enabling, so the "no
        /// corporate actions" message in DrawCorporateActions can appear after an enable. The data
        /// is then rebuilt through UpdateXYChartData for the range ending at ChartDataInfo's ToDate
        /// and ToStringTime. UpdateCurrentGraphInfo runs only when the buffer reports this key as
        /// current.
        /// </summary>
        public void AdjustCorpAction(bool status)
        {
            try
            {
                DeleteCorporateActions();
                ChartDataBuffer.Instance.ClearCorporateActions(this, GraphKey);

                if (status)
                {
                    ey = true;
                    GraphKey.AdjustedCorpAction = 1;
                }
                else
                {
                    GraphKey.AdjustedCorpAction = 0;
                }

                CurrentChartData = ChartDataBuffer.Instance.UpdateXYChartData(this, GraphKey, Convert.ToString(ChartDataInfo.ToDate), Convert.ToString(ChartDataInfo.ToStringTime));

                if (ChartDataBuffer.Instance.IsCurrent(GraphKey))
                {
                    UpdateCurrentGraphInfo(GraphKey);
                }
            }
            catch (Exception e)
            {
                ClassErrorLog.WriteLog(GeneralEvents.Reference, MethodBase.GetCurrentMethod().Name, e);
            }
        }
        /// <summary>
        /// Runs only for the TDY interval. Selects the buffered corporate actions whose exdt lies
        /// between the iTime of the first and last visible candles, inclusive. Each action is
        /// matched to the price polyline point with the same iTime, and a line and an icon text
        /// block are placed at that point's X on the ez canvas, subject to the agent model's
        /// filter.
        /// </summary>
        private void DrawCorporateActions(cCanvasInfo CanvasInfo)
        {
            try
            {
                if (oIntervalType != MyConstant.GraphIntervalType.TDY) return;

                IStudy PriceVolHLC = DicStudies[CanvasInfo.pGraphIndex];

                // ElementAt throws when either visible index is outside the buffer. The catch then
                // logs and nothing is drawn.
                int intFromdt = ChartDataBuffer.Instance.TickData(GraphKey).ElementAt(chartData.FirstVisibleItem).iTime;
                int intTodt = ChartDataBuffer.Instance.TickData(GraphKey).ElementAt(chartData.LastVisibleItem).iTime;


                List<CorporateAction> lstdt = ChartDataBuffer.Instance.CorporateActions(GraphKey).Where(c => (c.exdt >= intFromdt && c.exdt <= intTodt)).ToList();


                if (lstdt != null)
                {
                    if (lstdt.Count() > 0)
                    {
                        double xTimePosition = 0;
                        int i = 1;
                        lstdt.ForEach((dt) =>
                        {
                            // The marker is placed at the price-line point whose iTime equals the
                            // action's ex-date.
                            IEnumerable<ICPolline> StockPrices = from ch in ((IEnumerable<ICPolline>)(((PriceVolHLC).ICharts)[WPFChartConstants.HLCVPolyChart] as cPolyLine).Children)
                                                                 where ch.Data.iTime == dt.exdt
                                                                 select ch;
                            // An action with no matching price point is skipped through the
                            // lambda's return. More than one match makes SingleOrDefault throw,
                            // which leaves ForEach and stops all remaining markers.
                            if (StockPrices.SingleOrDefault() == null) return;

                            xTimePosition = StockPrices.SingleOrDefault().Position.X;

                            TextBlock txtTime = new TextBlock();
                            // CADT is captured by the handlers below. MouseEnter fills it,
                            // MouseLeave clears it, and a mouse-up shows whatever text it holds at
                            // that moment.
                            string CADT = "";
                            txtTime.Tag = "CA";
                            // The match is case-insensitive through ToUpper. Dividends get the
                            // info image and a record-date text built from exdt. Any other action
                            // gets CAimage and an ex-date text with numerator/denominator as the
                            // ratio.
                            if (dt.caType.ToUpper().Contains("DIVIDEND"))
                            {
                                txtTime.Background = new ImageBrush(Growls.infoImage);
                                txtTime.MouseEnter += (ss, ee) =>
                                {
                                    CADT = "Record Date: " + dt.exdt + ", Details: " + dt.purpose;
                                };
                                txtTime.MouseLeave += (ss, ee) =>
                                {
                                    CADT = "";
                                };
                            }
                            else
                            {
                                txtTime.Background = new ImageBrush(Growls.CAimage);
                                txtTime.MouseEnter += (ss, ee) =>
                                {
                                    CADT = "Ex-Date: " + dt.exdt + ", Ratio: " + dt.numerator + "/" + dt.denominator;
                                };
                                txtTime.MouseLeave += (ss, ee) =>
                                {
                                    CADT = "";
                                };
                            }


                            txtTime.FontSize = 11;
                            txtTime.FontWeight = FontWeights.Normal;
                            txtTime.PreviewMouseUp += (ss, ee) =>
                            {
                                Growls.ShowHtmlInformation("Corporate Action", CADT);
                            };

                            // XXPosition, 7 units left of the point, is the X1 a line must have to
                            // count as already drawn. The comparison is exact double equality.
                            double XXPosition = xTimePosition - 7;

                            if (CADT == "")
                            {
                                // Both queries are deferred, so they run when Count() is called.
                                // They therefore see lines and texts added by earlier actions in
                                // this same loop.
                                IEnumerable<Line> qq = from ch in ez.Children.OfType<Line>()
                                                       where ((ch.X1 == XXPosition) == true)
                                                       select ch;

                                // Text blocks are recognised by their "CA" tag.
                                IEnumerable<TextBlock> txtCA = from ch in ez.Children.OfType<TextBlock>()
                                                               where ((ch.Tag.ToString() == "CA") == true)
                                                               select ch;

                                // With filter type RBCA and value FLBCA, only dividends are drawn.
                                // With RBCA and any other value, every type is drawn. RBCANONE
                                // draws nothing. Under RBCA, a new text is added only while ez
                                // holds no CA-tagged text.
                                if (cAgentModel.GetAgentChartModelInfo.pstrCAFilterType == AgentChartModelCalculator.RBCA)
                                {
                                    if (cAgentModel.GetAgentChartModelInfo.pstrCAFilterValue == AgentChartModelCalculator.FLBCA)
                                    {
                                        if (dt.caType.ToUpper().Contains("DIVIDEND"))
                                        {
                                            if (qq.Count() == 0)
                                            {
                                                ez.Children.Add(createLine(xTimePosition));
                                            }

                                            if (txtCA.Count() == 0)
                                            {
                                                ez.Children.Add(createText(txtTime, xTimePosition));
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (qq.Count() == 0)
                                        {
                                            ez.Children.Add(createLine(xTimePosition));
                                        }

                                        if (txtCA.Count() == 0)
                                        {
                                            ez.Children.Add(createText(txtTime, xTimePosition));
                                        }
                                    }
                                }
                                else if (cAgentModel.GetAgentChartModelInfo.pstrCAFilterType == AgentChartModelCalculator.RBCANONE)
                                {

                                }
                                else
                                {
                                    // Any other filter type adds the line and the text without the
                                    // duplicate checks used above.
                                    ez.Children.Add(createLine(xTimePosition));
                                    ez.Children.Add(createText(txtTime, xTimePosition));
                                }
                            }

                            i++;
                        });
                    }
                }

                // ey is left over from enabling adjustment. The message shows only when no actions
                // fall in range and the view starts at the first candle, so the earliest data is
                // on screen. ey is then cleared, so the message appears once per enable.
                if (ey)
                {
                    if (lstdt.Count() == 0)
                    {
                        if (chartData.FirstVisibleItem == 0)
                        {
                            ey = false;
                            var x = Growls.ShowMessage(Global.HasNoCAMessage, Global.HasNoCACaption, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                        }
                    }
                }
            }
            catch (Exception y)
            {
                ClassErrorLog.WriteLog(GeneralEvents.Reference, MethodBase.GetCurrentMethod().Name, y);
            }
        }
    }
}
