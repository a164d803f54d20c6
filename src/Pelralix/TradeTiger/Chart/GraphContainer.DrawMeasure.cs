/*
 * Draws every measure tool on the chart of the selected tab as a shaded box between its start and
 * end points, with labels for bar count, elapsed time, value change and percent change. For each
 * tool, the stored dates and symbols are turned into bar indices and screen coordinates, and the
 * box is clipped against the tab bar, the graph bottom and the Y-axis start before it is filled. A
 * few branches draw the box with its labels and move on to the next tool, and the others only trim
 * and fill it. All GDI objects are created once per call and released in the finally block, and
 * any exception is logged and ends the paint pass.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Called with the paint arguments of the control. It reads the tab key, the chart data and
        /// each tool's positions, and writes only the tools' start and end indices.
        /// </summary>
        private void DrawMeasure(PaintEventArgs p1)
        {
            // Every GDI object is declared null outside the try so the finally block can dispose
            // whichever ones were created before a failure.
            Font font = null;
            SolidBrush brushfont = null;

            Pen penbarcolormain = null;
            Pen penbarcolorsub = null;
            SolidBrush brushtabbarcolor = null;

            GraphDesigner infobjectc;

            try
            {
                // The selected tab key is used both to find the designer and later as the key for
                // value-to-Y conversion and for the per-tab rectangles.
                string objectk = GetSelectedTab(Resources_Fx.SelectedTabKey).ToString();
                infobjectc = graphInstContainer[objectk];

                brushfont = new SolidBrush(Color.White);

                font = new Font(Graph_Settings.GetSingletonDesignerItem().fontfamily,
                    Graph_Settings.GetSingletonDesignerItem().fontsize);

                penbarcolormain = new Pen(Color.White);
                penbarcolorsub = new Pen(Color.White);

                brushtabbarcolor = new SolidBrush(Color.White);

                // Nothing is drawn unless the designer exists, its start date is not -9999 and its
                // end date is not 0.
                if (null != infobjectc && -9999 != infobjectc.startdate && 0 != infobjectc.enddate)
                {
                    // Only MeasureTool entries are handled here, and any other tool type in the
                    // list is skipped.
                    foreach (MeasureTool tool in lstTools.OfType<MeasureTool>())
                    {
                        // A start index that no longer matches the stored one, for example after
                        // new bars shift the series, triggers a recalculation of both indices and
                        // a Refresh request before drawing continues with the updated values.
                        int tempy = GetIndexFromDate(Convert.ToDouble(tool.startdate), tool.startsymbol);

                        if (tempy != tool.startindex)
                        {
                            tool.startindex = tempy;

                            tool.endindex = GetIndexFromDate(Convert.ToDouble(tool.enddate), tool.endsymbol);

                            Refresh();
                        }

                        var rect = new Rectangle();

                        int ver1;
                        int ver2;

                        string str = string.Empty;
                        string endstr;

                        SizeF size = p1.Graphics.MeasureString(str, font);

                        int YaxisUpperValue = 0;
                        int YaxisSubUpperValue = 0;

                        // Currency charts format the start and end values with the three-decimal
                        // constant and all other charts with the two-decimal one.
                        if (iscurrency)
                        {
                            str = tool.startvalue.ToString(OrderMarketConstants.decimalprecision3);

                            endstr = tool.endvalue.ToString(OrderMarketConstants.decimalprecision3);
                        }
                        else
                        {
                            str = tool.startvalue.ToString(Constants.decimalprecision2);

                            endstr = tool.endvalue.ToString(Constants.decimalprecision2);
                        }

                        size = p1.Graphics.MeasureString(endstr, font);


                        // Comparison tabs convert through an index plus a rounding factor from
                        // GraphContainerProperties, while ordinary tabs map the date straight to
                        // X. In both cases the NSEIndices type looks up dates with an empty symbol
                        // instead of the tool's own symbols.
                        if (objectk.Contains(DynamicConstants.ComparisionConstant) == true)
                        {
                            if (ActiveGraphDesigner.graphType != Constants.GraphDataType.NSEIndices)
                            {
                                YaxisUpperValue = (int)
                                    GetXFromIndex(GetIndexFromDate(Convert.ToDouble(tool.startdate), tool.startsymbol) +
                                                  GraphContainerProperties.YAxisRoundedFactor(tool));

                                YaxisSubUpperValue = (int)
                                    GetXFromIndex(GetIndexFromDate(Convert.ToDouble(tool.enddate), tool.endsymbol) +
                                                  GraphContainerProperties.YAxisSubRoundedFactor(tool));
                            }
                            else
                            {
                                YaxisUpperValue = (int)
                                    GetXFromIndex(GetIndexFromDate(Convert.ToDouble(tool.startdate), string.Empty) +
                                                  GraphContainerProperties.YAxisRoundedFactor(tool));

                                YaxisSubUpperValue = (int)
                                    GetXFromIndex(GetIndexFromDate(Convert.ToDouble(tool.enddate), string.Empty) +
                                                  GraphContainerProperties.YAxisSubRoundedFactor(tool));
                            }
                        }
                        else
                        {
                            if (ActiveGraphDesigner.graphType != Constants.GraphDataType.NSEIndices)
                            {
                                YaxisUpperValue = (int) GetXFromDate(Convert.ToDouble(tool.startdate), tool.startsymbol);

                                YaxisSubUpperValue = (int) GetXFromDate(Convert.ToDouble(tool.enddate), tool.endsymbol);
                            }
                            else
                            {
                                YaxisUpperValue = (int) GetXFromDate(Convert.ToDouble(tool.startdate), string.Empty);

                                YaxisSubUpperValue = (int) GetXFromDate(Convert.ToDouble(tool.enddate), string.Empty);
                            }
                        }

                        ver1 = 0;
                        ver2 = 0;

                        // Y positions come from the tool's start and end values in the selected
                        // tab's scale, so ver1 belongs to the start point and ver2 to the end
                        // point.
                        ver1 = (int) GetYFromValue(tool.startvalue, objectk);
                        ver2 = (int) GetYFromValue(tool.endvalue, objectk);

                        // Absolute vertical distance, so ver1 = 120 and ver2 = 80 give 40 either
                        // way round.
                        int middlehei = ver1 > ver2 ? ver1 - ver2 : ver2 - ver1;

                        // Absolute horizontal distance between the start and end X, independent of
                        // which side the tool was drawn from.
                        int uppermiddlehei = YaxisUpperValue > YaxisSubUpperValue
                            ? YaxisUpperValue - YaxisSubUpperValue
                            : YaxisSubUpperValue - YaxisUpperValue;

                        rect = GetMeasureRectangle(rect, tool, (float) YaxisUpperValue, ver1, (float) YaxisSubUpperValue,
                            (float) uppermiddlehei, middlehei);

                        // The main pen uses a fixed alpha of 75 with the tool's colour.
                        penbarcolormain.Color = Color.FromArgb(75, tool.measuretool_color);

                        // The transparency setting is scaled from a 0–100 range to a 0–255 alpha,
                        // so 40 becomes 102. A result outside 0–255 makes Color.FromArgb throw,
                        // and the general catch logs that.
                        decimal baseint =
                            Convert.ToDecimal(Math.Round(Graph_Settings.GetSingletonDesignerItem().measuretool_transparency * 2.55));

                        // The sub pen and the fill brush share the same alpha, so the box and its
                        // fill fade together.
                        penbarcolorsub.Color = Color.FromArgb(Convert.ToInt32(baseint), tool.measuretool_color);

                        brushfont.Color = Color.FromArgb(Convert.ToInt32(baseint), tool.measuretool_color);

                        //paneltabbar background colr

                        brushtabbarcolor.Color = Graph_Settings.GetSingletonDesignerItem().tab_titlebar;

                        // The box must not cover the strip at the top of the graph area. In
                        // historical mode that strip is a fixed 20 pixels, and otherwise it is the
                        // tab bar height.
                        int graphtop = graphInstContainer[objectk].graphingRectangle.Top;

                        if (graphInstContainer[objectk].ishistoricalmode == 1)
                        {
                            graphtop += 20;

                            if (ver1 < graphtop)
                            {
                                rect.Y = graphtop;
                                // Moving the top down means the height is recomputed from the end
                                // Y so the bottom edge stays at ver2.
                                rect.Height = ver2 - rect.Y;
                            }
                        }
                        else if (ver1 < graphtop + graphInstContainer[objectk].tabbarRectangle.Height)
                        {
                            rect.Y = graphtop + graphInstContainer[objectk].tabbarRectangle.Height;
                            rect.Height = ver2 - rect.Y;
                        }

                        size = p1.Graphics.MeasureString(str, font);

                        // Trims the part below the graph, so ver2 = 530 with a bottom of 500
                        // removes 30 from the height.
                        if (ver2 > graphInstContainer[objectk].graphingRectangle.Bottom)
                        {
                            int overflow = ver2 - graphInstContainer[objectk].graphingRectangle.Bottom;
                            rect.Height = rect.Height - overflow;
                        }

                        // Bar count is end index minus start index and is negative when the tool
                        // ends before it starts.
                        int barcount = tool.endindex - tool.startindex;
                        string durationtext = string.Concat(barcount.ToString(), Resources_Fx.MeasureBarsText);
                        string startdatetext;
                        string enddatetext;

                        // Intraday and tick charts label date plus time and report hours and
                        // minutes, while all other charts label the date only and report whole
                        // days.
                        if (ActiveGraphDesigner.graphType == Constants.GraphDataType.IntraDay ||
                            ActiveGraphDesigner.graphType == Constants.GraphDataType.TickData)
                        {
                            startdatetext = string.Concat(
                                GraphHelper.FormatDate(ChartBaseData[tool.startindex].date, Resources_Fx.MeasureDateFormat),
                                Resources_Fx.DateTimeSeparator, ChartBaseData[tool.startindex].time);

                            enddatetext = string.Concat(
                                GraphHelper.FormatDate(ChartBaseData[tool.endindex].date, Resources_Fx.MeasureDateFormat),
                                Resources_Fx.DateTimeSeparator, ChartBaseData[tool.endindex].time);

                            // The span is found by parsing the formatted texts back into DateTime,
                            // so a format that Convert.ToDateTime cannot read raises a
                            // FormatException, which is logged.
                            TimeSpan span = Convert.ToDateTime(enddatetext).Subtract(Convert.ToDateTime(startdatetext));

                            // Hours are taken from TotalHours so whole days are included, and
                            // Minutes is the remaining component, so a span of 26h 5m shows as
                            // 26 hours 5 minutes.
                            durationtext = string.Concat(new string[]
                            {
                                durationtext, Resources_Fx.MeasureSeparator, ((int) span.TotalHours).ToString(),
                                Resources_Fx.MeasureHoursText, span.Minutes.ToString(), Resources_Fx.MeasureMinutesText
                            });
                        }
                        else
                        {
                            startdatetext = GraphHelper.FormatDate(ChartBaseData[tool.startindex].date,
                                Resources_Fx.MeasureDayFormat);

                            enddatetext = GraphHelper.FormatDate(ChartBaseData[tool.endindex].date,
                                Resources_Fx.MeasureDayFormat);

                            // Only the Days component is shown, so partial days are dropped.
                            TimeSpan span = Convert.ToDateTime(enddatetext).Subtract(Convert.ToDateTime(startdatetext));

                            durationtext = string.Concat(durationtext, Resources_Fx.MeasureSeparator,
                                span.Days.ToString(), Resources_Fx.MeasureDaysText);
                        }

                        float difference = tool.endvalue - tool.startvalue;
                        // Percent is relative to the end value, so start 100 and end 110 give 10
                        // and about 9.09. An end value of zero gives infinity or NaN rather than
                        // an exception.
                        float percent = difference / tool.endvalue * 100f;

                        string valuetext = difference.ToString(Resources_Fx.MeasureValueFormat);
                        valuetext = string.Concat(valuetext, Resources_Fx.MeasureSeparator,
                            percent.ToString(Resources_Fx.MeasureValueFormat), Resources_Fx.MeasurePercentText);

                        // The duration and value texts are drawn only while the end X lies inside
                        // the graph window width. They are right-aligned to the end X and stacked
                        // upward from ver2.
                        if (YaxisSubUpperValue < graphInstContainer[objectk].GraphWindowBounds_width)
                        {
                            size = p1.Graphics.MeasureString(durationtext, aui);

                            float heightmore = size.Height;

                            p1.Graphics.DrawString(durationtext, aui, avw,
                                new Point((int) (YaxisSubUpperValue - size.Width), (int) (ver2 - size.Height)));

                            size = p1.Graphics.MeasureString(valuetext, aui);

                            // heightmore holds the duration text's height so the value text sits
                            // directly above it without overlap.
                            p1.Graphics.DrawString(valuetext, aui, avw,
                                new Point((int) (YaxisSubUpperValue - size.Width), (int) (ver2 - heightmore - size.Height)));
                        }

                        // When the end point is above the graph bottom and left of the Y-axis
                        // start, the whole box is filled and both point labels are drawn, then the
                        // loop moves to the next tool.
                        if (ver2 < graphInstContainer[objectk].graphingRectangle.Bottom)
                        {
                            if (YaxisSubUpperValue < YAxisStart)
                            {
                                p1.Graphics.FillRectangle(brushfont, rect);

                                string startvaluetext = tool.startvalue.ToString(Resources_Fx.MeasureValueFormat);
                                string endvaluetext = tool.endvalue.ToString(Resources_Fx.MeasureValueFormat);

                                string startlabel = string.Concat(startvaluetext, Resources_Fx.MeasureSeparator,
                                    GraphHelper.FormatDate(startdatetext, Resources_Fx.MeasureDateFormat),
                                    Resources_Fx.MeasureLabelEnd);

                                size = p1.Graphics.MeasureString(startlabel, aui);

                                // The start label sits just below the start Y. If it would run
                                // past the window width, it is shifted left so its right edge
                                // meets the window edge.
                                if (YaxisUpperValue + size.Width > graphInstContainer[objectk].GraphWindowBounds_width)
                                {
                                    p1.Graphics.DrawString(startlabel, aui, avw,
                                        new Point(
                                            (int) (graphInstContainer[objectk].GraphWindowBounds_width - size.Width),
                                            ver1 + 2));
                                }
                                else
                                {
                                    p1.Graphics.DrawString(startlabel, aui, avw,
                                        new Point(YaxisUpperValue, ver1 + 2));
                                }

                                string endlabel = string.Concat(endvaluetext, Resources_Fx.MeasureSeparator,
                                    GraphHelper.FormatDate(enddatetext, Resources_Fx.MeasureDateFormat),
                                    Resources_Fx.MeasureLabelEnd);

                                size = p1.Graphics.MeasureString(endlabel, aui);

                                // The end label gets the same right-edge clamp, with a 2-pixel gap
                                // from the end X when it fits.
                                if (YaxisSubUpperValue + 2 + size.Width > graphInstContainer[objectk].GraphWindowBounds_width)
                                {
                                    p1.Graphics.DrawString(endlabel, aui, avw,
                                        new Point(
                                            (int) (graphInstContainer[objectk].GraphWindowBounds_width - size.Width),
                                            ver2));
                                    continue;
                                }

                                p1.Graphics.DrawString(endlabel, aui, avw,
                                    new Point(YaxisSubUpperValue + 2, ver2));
                                continue;
                            }
                        }


                        // When the end is below the graph bottom but the start is not, the box is
                        // cut off at the bottom and filled without labels.
                        if (ver1 < graphInstContainer[objectk].graphingRectangle.Bottom)
                        {
                            if (YaxisSubUpperValue < YAxisStart)
                            {
                                if (ver2 > graphInstContainer[objectk].graphingRectangle.Bottom)
                                {
                                    rect.Height = graphInstContainer[objectk].graphingRectangle.Bottom - rect.Y;

                                    p1.Graphics.FillRectangle(brushfont, rect);
                                    continue;
                                }
                            }
                        }


                        // A box that starts left of the Y-axis start but ends at or past it is
                        // trimmed to end at the axis and filled.
                        if (ver1 < graphInstContainer[objectk].graphingRectangle.Bottom)
                        {
                            if (YaxisSubUpperValue >= YAxisStart)
                            {
                                if (YaxisUpperValue < YAxisStart)
                                {
                                    rect.Width = (int) (YAxisStart - rect.X);

                                    p1.Graphics.FillRectangle(brushfont, rect);
                                    continue;
                                }
                            }
                        }


                        // When the start Y is not negative and the computed value is zero or less,
                        // nothing is drawn for this tool. The value is the height minus how far
                        // the box's bottom lies beyond the graph rectangle's height.
                        if (ver1 >= 0)
                        {
                            if (rect.Height - (rect.Bottom - graphInstContainer[objectk].graphingRectangle.Height) <= 0)
                            {
                                continue;
                            }
                        }

                        // Clamps the end Y to the graph bottom for the final check below.
                        if (ver2 > graphInstContainer[objectk].graphingRectangle.Bottom)
                        {
                            ver2 = graphInstContainer[objectk].graphingRectangle.Bottom;
                        }

                        if (rect.Height - (rect.Bottom - graphInstContainer[objectk].graphingRectangle.Height) > 0)
                        {
                            // The remaining case reduces the height by the distance between the
                            // box's bottom and the graph rectangle's height.
                            int offset = Math.Abs(rect.Bottom - graphInstContainer[objectk].graphingRectangle.Height);

                            if ((float) (rect.Height - offset) <= (float) rect.Height)
                            {
                                rect.Height -= offset;
                            }

                            if (ver2 <= graphInstContainer[objectk].graphingRectangle.Bottom)
                            {
                                // This last fill happens only when the end X lies between 0 and
                                // the Y-axis start.
                                if (YaxisSubUpperValue < YAxisStart && YaxisSubUpperValue > 0)
                                {
                                    p1.Graphics.FillRectangle(brushfont, rect);
                                }
                            }
                        }
                    }
                }
                // Returning inside the try still runs the finally block, so all GDI objects are
                // disposed on success as well.
                return;
            }
            catch (ArgumentNullException exception)
            {
                // Each catch logs the same resource prefix plus the exception text and ends the
                // paint pass, so tools after a failing one are not drawn in that pass.
                LogInEvent.UpdateTextLogEvents(GeneralEvents.Reference, this,
                    string.Concat(Resources_Fx.UNC482311, exception.ToString()));
                return;
            }
            catch (FormatException exception2)
            {
                LogInEvent.UpdateTextLogEvents(GeneralEvents.Reference, this,
                    string.Concat(Resources_Fx.UNC482311, exception2.ToString()));
                return;
            }
            catch (InvalidCastException exception3)
            {
                LogInEvent.UpdateTextLogEvents(GeneralEvents.Reference, this,
                    string.Concat(Resources_Fx.UNC482311, exception3.ToString()));
                return;
            }
            catch (OverflowException exception4)
            {
                LogInEvent.UpdateTextLogEvents(GeneralEvents.Reference, this,
                    string.Concat(Resources_Fx.UNC482311, exception4.ToString()));
                return;
            }
            catch (Exception exception5)
            {
                LogInEvent.UpdateTextLogEvents(GeneralEvents.Reference, this,
                    string.Concat(Resources_Fx.UNC482311, exception5.ToString()));
                return;
            }
            finally
            {
                // Disposal follows creation, so an exception before a given object was created
                // leaves that reference null and it is skipped.
                if (font != null)
                {
                    font.Dispose();
                }
                if (brushfont != null)
                {
                    brushfont.Dispose();
                }

                if (penbarcolormain != null)
                {
                    penbarcolormain.Dispose();
                }
                if (penbarcolorsub != null)
                {
                    penbarcolorsub.Dispose();
                }
                if (brushtabbarcolor != null)
                {
                    brushtabbarcolor.Dispose();
                }
            }
        }
    }
}
