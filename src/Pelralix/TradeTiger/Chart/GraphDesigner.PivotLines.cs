/*
 * Draws the price levels of a pivot-point study onto a chart's Graphics surface, but only when the
 * selected chart object is a PivotStudy that is also the selected field. It maps the study's
 * period keyword to a one-letter interval code and works out an end date. For the daily case that
 * date comes from the last bar of the parent chart's base data, which is first rebuilt from ticks
 * if it is empty. From the end date it gets the first line date for the chart's timeframe, and
 * from that a start index that is cached on the study. The price at that index, a currency marker
 * and a plot-area ratio then go to one label-drawing call per level, and the study's calculation
 * method picks the set of levels. Any exception is caught and published as an error instead of
 * reaching the paint caller.
 */
using Pelralix.TradeTiger.Indicators;
using System.Drawing;
using Pelralix.TradeTiger.Global;
using System;
using System.Linq;
using System.Drawing.Drawing2D;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphDesigner : IDisposable
    {
        /// <summary>
        /// Takes the Graphics of the current paint and returns with no pivot labels drawn when
        /// there is no selection, the selection is not a PivotStudy, the study is not the selected
        /// field, or no interval value can be found.
        /// </summary>
        void DrawPivotLines(Graphics e)
        {
            try
            {
                // A null selection is the only early exit that publishes a message before
                // returning.
                if (SelectedObject == null)
                {
                    GeneralEvents.Reference.Publish(this, "SelectedObject Null Please Check One Weekly Database Exists have No Data");
                    return;
                }


                // The as-cast yields null for any other object type, so selections that are not
                // pivot studies return silently.
                PivotStudy indicator = SelectedObject as PivotStudy;
                if (indicator == null)
                    return;

                bool eV = (SelectedField == indicator);
                // SetContainer runs before the selected-field test, so it is called for every
                // pivot study selection even when nothing else is drawn.
                SetContainer(e);
                if (!eV)
                    return;


                float CurrentPrice = 0;
                string Currency = "";
                string kw = indicator.CalcPeriods;
                string FromInterval;
                // A keyword outside the five listed, including null, falls through to the daily
                // code "D".
                switch (kw)
                {
                    case "DAY":
                        FromInterval = "D";
                        break;
                    case "WEEK":
                        FromInterval = "W";
                        break;
                    case "MONTH":
                        FromInterval = "M";
                        break;
                    case "QUARTER":
                        FromInterval = "Q";
                        break;
                    case "YEAR":
                        FromInterval = "Y";
                        break;
                    default:
                        FromInterval = "D";
                        break;

                }

                // Starts as the default DateTime, but both branches further down always overwrite
                // it before it is read.
                DateTime objdatetime = new DateTime();
                // For non-daily periods this value from GetPivotIntCount is used as the end date.
                // For "D" it is kept only when the parent's base data is null or empty after the
                // refill attempt below.
                int ArrayInterval = GetPivotIntCount(FromInterval);

                if (FromInterval == "D")
                {
                    // Base data that exists but holds no bars is replaced by TickToChart. Null
                    // base data is left as it is, and the GetPivotIntCount value then stays in
                    // use.
                    if (parent.ChartBaseData != null)
                    {
                        if (parent.ChartBaseData.Count == 0)
                        {
                            parent.ChartBaseData = TickToChart(parent);
                        }
                    }

                    if (parent.ChartBaseData != null)
                    {
                        // The Count check guards Last(), which would throw on an empty sequence
                        // after a refill that produced no bars.
                        if (parent.ChartBaseData.Count > 0)
                        {
                            int x1Dbdate = parent.ChartBaseData.Last().DateTime;
                            // The last bar's integer DateTime becomes the end date, so daily
                            // pivots follow the newest bar on the chart.
                            ArrayInterval = x1Dbdate;
                        }
                    }
                }

                // Zero means no end date was found. Returning here keeps the string "0" away from
                // the date conversion below.
                if (ArrayInterval == 0)
                {
                    return;
                }

                // Daily pivots use the date as found. Every other period moves it forward by one
                // day, so the date passed on is the day after the stored value.
                if (FromInterval == "D")
                {
                    int ddd = ArrayInterval;
                    objdatetime = DateToARGBFourByte(ddd.ToString());
                }
                else
                {
                    int ddd = ArrayInterval;
                    DateTime dt = DateToARGBFourByte(ddd.ToString());
                    objdatetime = dt.AddDays(1);
                }

                // The date is re-encoded as a yyyyMMdd integer, an eight-digit value such as
                // 99991231 at most, which fits in an Int32.
                int ToInterval = Convert.ToInt32((objdatetime.ToString("yyyyMMdd")));

                // FirstLineDate receives the chart's own interval and the end date, and its result
                // is again turned into a yyyyMMdd integer for the index lookup.
                DateTime objDateTime = TimeFrame.FirstLineDate(parent.TimeFrame.Interval, ToInterval);
                int iFirstDate = Convert.ToInt32((objDateTime.ToString("yyyyMMdd")));
                int iStart = 0;
                // A StartIndex of 0 counts as not yet computed. A nonzero index is stored on the
                // study and reused on later paints until something resets it to 0. An index that
                // legitimately works out as 0 is looked up again on every paint.
                if (indicator.StartIndex == 0)
                {
                    indicator.StartIndex = DateWiseStartIndex(parent, iFirstDate);
                }
                iStart = indicator.StartIndex;

                // The price at the start index is passed unchanged to every label call below.
                CurrentPrice = GetValueY(parent, iStart);
                // Labels receive "x" as the currency marker only when the parent chart is flagged
                // as a currency chart, and an empty string otherwise.
                if (parent.iscurrency)
                {
                    Currency = "x";
                }

                // The ratio of plot height, less the label row's height, to plot width is computed
                // once and shared by all levels.
                float high_low = (InnerBottom - recClientAreaLabel.Height) / (InnerRight - InnerLeft);
                // A CalcMethod that matches none of the four cases, including null, leaves the
                // switch without drawing any level.
                switch (indicator.CalcMethod)
                {
                    // Classic levels are drawn from R3 down to S3 through DrawPivotLabel, and any
                    // level whose nullable value is empty is skipped.
                    case "CLASSIC":
                        {
                            if (indicator != null)
                            {
                                if (indicator.R3.HasValue)
                                {
                                    DrawPivotLabel(e, indicator.R3, CurrentPrice, Currency, high_low, FromInterval);
                                }

                                if (indicator.R2.HasValue)
                                {
                                    DrawPivotLabel(e, indicator.R2, CurrentPrice, Currency, high_low, FromInterval);
                                }

                                if (indicator.R1.HasValue)
                                {
                                    DrawPivotLabel(e, indicator.R1, CurrentPrice, Currency, high_low, FromInterval);
                                }

                                if (indicator.PP.HasValue)
                                {
                                    DrawPivotLabel(e, indicator.PP, CurrentPrice, Currency, high_low, FromInterval);
                                }

                                if (indicator.S1.HasValue)
                                {
                                    DrawPivotLabel(e, indicator.S1, CurrentPrice, Currency, high_low, FromInterval);
                                }

                                if (indicator.S2.HasValue)
                                {
                                    DrawPivotLabel(e, indicator.S2, CurrentPrice, Currency, high_low, FromInterval);
                                }

                                if (indicator.S3.HasValue)
                                {
                                    DrawPivotLabel(e, indicator.S3, CurrentPrice, Currency, high_low, FromInterval);
                                }

                                // SetContainer is called a second time after the classic labels
                                // have been drawn.
                                SetContainer(e);
                            }
                            break;
                        }
                    // Floor levels are nine values, FR4 down through FPP to FS4, each drawn by
                    // DrawFLoorPivotLabel when it has a value.
                    case "FLOOR":
                        {
                            if (indicator != null)
                            {
                                if (indicator.FR4.HasValue)
                                {
                                    DrawFLoorPivotLabel(e, indicator.FR4, CurrentPrice, Currency, high_low, FromInterval);
                                }

                                if (indicator.FR3.HasValue)
                                {
                                    DrawFLoorPivotLabel(e, indicator.FR3, CurrentPrice, Currency, high_low, FromInterval);
                                }

                                if (indicator.FR2.HasValue)
                                {
                                    DrawFLoorPivotLabel(e, indicator.FR2, CurrentPrice, Currency, high_low, FromInterval);
                                }
                                if (indicator.FR1.HasValue)
                                {
                                    DrawFLoorPivotLabel(e, indicator.FR1, CurrentPrice, Currency, high_low, FromInterval);
                                }
                                if (indicator.FPP.HasValue)
                                {
                                    DrawFLoorPivotLabel(e, indicator.FPP, CurrentPrice, Currency, high_low, FromInterval);
                                }
                                if (indicator.FS1.HasValue)
                                {
                                    DrawFLoorPivotLabel(e, indicator.FS1, CurrentPrice, Currency, high_low, FromInterval);
                                }
                                if (indicator.FS2.HasValue)
                                {
                                    DrawFLoorPivotLabel(e, indicator.FS2, CurrentPrice, Currency, high_low, FromInterval);
                                }
                                if (indicator.FS3.HasValue)
                                {
                                    DrawFLoorPivotLabel(e, indicator.FS3, CurrentPrice, Currency, high_low, FromInterval);
                                }
                                if (indicator.FS4.HasValue)
                                {
                                    DrawFLoorPivotLabel(e, indicator.FS4, CurrentPrice, Currency, high_low, FromInterval);
                                }

                                // The floor branch also finishes by calling SetContainer once
                                // more.
                                SetContainer(e);
                            }
                            break;
                        }
                    // This method's case label is "CAMERA". It draws thirteen levels, H6 down
                    // through CP to L6, with DrawCameraPivotLabel.
                    case "CAMERA":
                        {
                            if (indicator != null)
                            {
                                if (indicator.H6.HasValue)
                                {
                                    DrawCameraPivotLabel(e, indicator.H6, CurrentPrice, Currency, high_low, FromInterval);
                                }

                                if (indicator.H5.HasValue)
                                {
                                    DrawCameraPivotLabel(e, indicator.H5, CurrentPrice, Currency, high_low, FromInterval);
                                }

                                if (indicator.H4.HasValue)
                                {
                                    DrawCameraPivotLabel(e, indicator.H4, CurrentPrice, Currency, high_low, FromInterval);
                                }

                                if (indicator.H3.HasValue)
                                {
                                    DrawCameraPivotLabel(e, indicator.H3, CurrentPrice, Currency, high_low, FromInterval);
                                }

                                if (indicator.H2.HasValue)
                                {
                                    DrawCameraPivotLabel(e, indicator.H2, CurrentPrice, Currency, high_low, FromInterval);
                                }

                                if (indicator.H1.HasValue)
                                {
                                    DrawCameraPivotLabel(e, indicator.H1, CurrentPrice, Currency, high_low, FromInterval);
                                }

                                if (indicator.CP.HasValue)
                                {
                                    DrawCameraPivotLabel(e, indicator.CP, CurrentPrice, Currency, high_low, FromInterval);
                                }

                                if (indicator.L1.HasValue)
                                {
                                    DrawCameraPivotLabel(e, indicator.L1, CurrentPrice, Currency, high_low, FromInterval);
                                }

                                if (indicator.L2.HasValue)
                                {
                                    DrawCameraPivotLabel(e, indicator.L2, CurrentPrice, Currency, high_low, FromInterval);
                                }

                                if (indicator.L3.HasValue)
                                {
                                    DrawCameraPivotLabel(e, indicator.L3, CurrentPrice, Currency, high_low, FromInterval);
                                }

                                if (indicator.L4.HasValue)
                                {
                                    DrawCameraPivotLabel(e, indicator.L4, CurrentPrice, Currency, high_low, FromInterval);
                                }

                                if (indicator.L5.HasValue)
                                {
                                    DrawCameraPivotLabel(e, indicator.L5, CurrentPrice, Currency, high_low, FromInterval);
                                }

                                if (indicator.L6.HasValue)
                                {
                                    DrawCameraPivotLabel(e, indicator.L6, CurrentPrice, Currency, high_low, FromInterval);
                                }
                            }
                            break;
                        }
                    // The "WOODIE" method draws only three values, CPR, LB and UB, using the same
                    // DrawPivotLabel routine as the classic levels.
                    case "WOODIE":
                        {
                            if (indicator != null)
                            {
                                if (indicator.CPR.HasValue)
                                {
                                    DrawPivotLabel(e, indicator.CPR, CurrentPrice, Currency, high_low, FromInterval);
                                }

                                if (indicator.LB.HasValue)
                                {
                                    DrawPivotLabel(e, indicator.LB, CurrentPrice, Currency, high_low, FromInterval);
                                }

                                if (indicator.UB.HasValue)
                                {
                                    DrawPivotLabel(e, indicator.UB, CurrentPrice, Currency, high_low, FromInterval);
                                }

                                // As in the classic and floor branches, SetContainer is called
                                // again after these labels.
                                SetContainer(e);
                            }
                            break;
                        }
                }


            }
            catch (Exception error)
            {
                // The published text joins the exception message and stack trace with no
                // separator. Because the method then returns normally, the rest of the chart
                // painting goes on.
                GeneralEvents.Reference.PublishError(this, "Error in Drawing PivotLines - " + error.Message + error.StackTrace);
            }

        }
    }
}
