/*
 * Draws the moving labels a user sees while hovering over the chart, plus the interval caption in
 * the lower right corner, and answers two hit-test questions about news dates and tools. The
 * IndicatorType overload of PrintLabelValues is the entry point. For CrossHair it draws the two
 * cursor lines through PrintVerticalHorizontalLines, then calls the pixel overload to paint a
 * value box at the left edge and a date box near the cursor. For Tracker and Select it turns the
 * mouse X into a bar index and hands that index to each main graph and to the Volume graph. Bar
 * indexes run through ChartBaseData first and then continue into ModifiedData, and several fields
 * (auf, aue, ber, azp, azq, aul, aum, GraphIntervalType) are written as side effects. Exceptions
 * are caught and passed to SharedMemory.error instead of being rethrown.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Text;
using System.Windows.Forms;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.Tools;


namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
    {
        /// <summary>
        /// Returns true when ndate is on or after the NDate of the first base bar; an earlier date
        /// returns false. If reading element 0 throws, for example on empty data, the error is
        /// shown and false is returned.
        /// </summary>
        public bool IsValidNews(int ndate)
        {
            bool ret = false;
            try
            {
                // The comparison is numeric on the integer NDate values, so it depends only on
                // their ordering.
                if (ndate >= ChartBaseData[0].NDate)
                    ret = true;
            }
            catch (Exception Err)
            {
                SharedMemory.error.ShowError(GeneralEvents.Reference, this, "button1_Click Error: \r\nSource: "
                    + Err.Source + "\r\nMessage: " + Err.Message);
            }
            return ret;

        }
        /// <summary>
        /// Paints the value box at the left edge at height y and, when a date is known, a date box
        /// at datex on the top border of auk. The value comes from the graph body under (x, y), and
        /// the date from the bar under x. It returns early without drawing if the point is over no
        /// graph, past the last bar, or over no graph body that gives a value.
        /// </summary>
        private void PrintLabelValues(Graphics g, int x, int y, int datex)
        {
            SolidBrush redbrush = null;
            SolidBrush fillbrush = null;
            SolidBrush blackbrush = null;

            Font labelfont = null;

            try
            {
                // An empty key from GenerateKey means the point is over no graph, so nothing is
                // drawn.
                if (GenerateKey(x, y) == string.Empty)
                    return;


                string currentvalue = String.Empty;

                blackbrush = new SolidBrush(InstanceManager.UserSettings.GraphTextColor);

                // Converts the pixel X to a bar index by dividing the offset from XStart by atl,
                // flooring, and adding the scroll offset XOffset.
                int drawIndex = (int)Math.Floor((x - XStart) / atl) + graphData.XOffset;
                // Past the last base or modified bar, auf and aue are cleared and no label is
                // drawn.
                if (drawIndex >= (ChartBaseData.Count + ModifiedData.Count))
                {
                    auf = null;
                    aue = null;
                    return;
                }

                string freshdate = string.Empty;
                // Indexes above the base range fall into ModifiedData. With 100 base bars and
                // drawIndex 102, _index is 102 - 99 = 3, and _index - 1 reads ModifiedData[2],
                // which is the third modified bar.
                if (drawIndex > (ChartBaseData.Count - 1))
                {
                    if (ModifiedData.Count > 0)
                    {
                        int _index = drawIndex - (ChartBaseData.Count - 1);
                        // EOD shows only the date. INTRADAY adds the first eight characters of the
                        // tick. Any other type shows only those tick characters.
                        if (CurrentGraphKey.GraphDataType == Constants.GraphDataType.EOD)
                        {
                            int date = ModifiedData[_index - 1].NDate;
                            freshdate = UIGlobal.GetTickDateTime(date.ToString(), " (Modified)");
                        }
                        else if (CurrentGraphKey.GraphDataType == Constants.GraphDataType.INTRADAY)
                        {
                            int date = ModifiedData[_index - 1].NDate;
                            // If the tick text is shorter than eight characters, Substring throws
                            // ArgumentOutOfRangeException, which the first catch below reports.
                            freshdate = UIGlobal.GetTickDateTime(date.ToString(), " (Modified)") + " " +
                                        ModifiedData[_index - 1].Tick.ToString().Substring(0, 8);
                        }
                        else
                        {
                            freshdate = ModifiedData[_index - 1].Tick.ToString().Substring(0, 8);
                        }
                    }
                }
                // This branch and the one above never both apply, because an index is either below
                // ChartBaseData.Count or above Count - 1. A negative index is clamped to bar 0
                // here.
                if (drawIndex < ChartBaseData.Count)
                {
                    if (CurrentGraphKey.GraphDataType == Constants.GraphDataType.EOD)
                    {
                        int date = ChartBaseData[drawIndex <= 0 ? 0 : drawIndex].NDate;
                        freshdate = UIGlobal.GetTickDateTime(date.ToString(), " (Modified)");
                    }
                    else if (CurrentGraphKey.GraphDataType == Constants.GraphDataType.INTRADAY)
                    {
                        int date = ChartBaseData[drawIndex <= 0 ? 0 : drawIndex].NDate;
                        freshdate = UIGlobal.GetTickDateTime(date.ToString(), " (Modified)") + " " + ChartBaseData[drawIndex <= 0 ? 0 : drawIndex].Tick.ToString().Substring(0, 8);
                    }
                    else
                    {
                        freshdate = ChartBaseData[drawIndex <= 0 ? 0 : drawIndex].Tick.ToString().Substring(0, 8);
                    }
                }


                // Only the first graph body that contains the point supplies the value, because
                // each branch breaks out of the loop.
                foreach (var item in graphInstContainer.Values)
                {
                    Rectangle rect = item.GraphBodyRegion;
                    if (rect.Contains(x, y))
                    {
                        // When iscurrency is set, every graph uses the currency format, including
                        // Volume. Format "#0000.00#" pads to four integer digits and keeps two or
                        // three decimals, so 12.5 becomes "0012.50".
                        if (iscurrency == true)
                        {
                            float val = item.GetValueFromYpt(y);
                            currentvalue = val.ToString("#0000.00#");
                            break;
                        }
                        else
                        {
                            if (item.GetKeyPrefixBeforeUnderscore() == "Volume")
                            {
                                // Volume values are truncated to long and turned into text by
                                // UIGlobal.ConvertAlphaNumeric, which takes the value by ref.
                                long val = (long)(item.GetValueFromYpt(y));
                                currentvalue = UIGlobal.ConvertAlphaNumeric(ref val);
                                break;
                            }
                            else
                            {
                                float val = item.GetValueFromYpt(y);
                                // Format "#0000.0#" keeps one or two decimals, so 12.5 becomes
                                // "0012.5" and 12.345 becomes "0012.35".
                                currentvalue = val.ToString("#0000.0#");
                                break;
                            }
                        }

                    }
                }

                // Fallback for the Equity graph. The rectangle is the body region extended by
                // 18px at the bottom, so points just below the body still get a price when no
                // body matched above.
                Rectangle r = graphInstContainer[GetGraphDesigner(IndicatorKey.Equity).GraphType].GraphBodyRegion;
                int valuex = r.X;
                int valuey = r.Y;
                int valuew = r.Width;
                int valueh = r.Height + 18;

                Rectangle rr = new Rectangle(valuex, valuey, valuew, valueh);
                if (rr.Contains(x, y) && currentvalue.Length == 0)
                {
                    float val = graphInstContainer[GetGraphDesigner(IndicatorKey.Equity).GraphType].GetValueFromYpt(y);
                    currentvalue = val.ToString("#0000.00#");
                }

                // Both strings are measured in the aui font before the empty check. The value
                // measurement sets the size of the left box, and the date size feeds azp and azq.
                SizeF bf = g.MeasureString(currentvalue, aui);
                SizeF dtf = g.MeasureString(freshdate, aui);

                if (currentvalue.Length == 0)
                    return;


                labelfont = new Font("Verdana", 10f);
                fillbrush = new SolidBrush(InstanceManager.UserSettings.GraphFillColor);


                // Converts the measured sizes to whole pixels. ToString("0") rounds, so a width of
                // 37.6 plus 2 becomes 40, and a height of 14.3 becomes 14. The int.Parse of rx's
                // own text returns y + 1 unchanged.
                int rx = y + 1;
                int zx = int.Parse(rx.ToString());
                float rx1 = bf.Width + 2f;
                int zx1 = int.Parse(rx1.ToString("0"));


                float ry = bf.Height;
                int zy = int.Parse(ry.ToString("0"));



                // The value box starts at x 0, one pixel below the cursor line, and is as wide as
                // the text plus 2 px and as tall as the text.
                Rectangle rright = new Rectangle(0, zx, zx1, zy);

                // auf is assigned from ChartPanel.GetImage before the box is filled. It is called
                // with the box's right and bottom as the size and with auk.Left + 1, y + 1 as the
                // last two arguments.
                auf = ChartPanel.GetImage(0, 0, Math.Abs(rright.Right), Math.Abs(rright.Bottom), auk.Left + 1, y + 1);

                g.FillRectangle(fillbrush, rright);


                // azp and azq store the rounded date text size, but the date box itself uses the
                // fixed CrossHairPanelWidth and CrossHairPanelHeight.
                if (freshdate.Length != 0)
                {
                    float rx2 = dtf.Width + 2f;
                    azp = int.Parse(rx2.ToString("0"));

                    float rx3 = dtf.Height;
                    azq = int.Parse(rx3.ToString("0"));

                    Rectangle rdatetimeright = new Rectangle(datex, auk.Top + 1, CrossHairPanelWidth, CrossHairPanelHeight);

                    g.FillRectangle(fillbrush, rdatetimeright);
                    g.DrawString(freshdate, aui, blackbrush, datex, auk.Top + 1);
                }

                // The value text is drawn at the cursor's y in the 10 pt label font, although the
                // box below it was sized from the aui measurement.
                g.DrawString(currentvalue, labelfont, blackbrush, 0f, y);

                return;
            }
            catch (ArgumentOutOfRangeException Err)
            {
                SharedMemory.error.ShowError(GeneralEvents.Reference, this, "newcbuttoon Error: \r\nSource: "
                    + Err.Source + "\r\nMessage: " + Err.Message);
            }
            catch (System.Exception Err)
            {
                SharedMemory.error.ShowError(GeneralEvents.Reference, this, "newcbuttoon Error: \r\nSource: "
                    + Err.Source + "\r\nMessage: " + Err.Message);
            }
            finally
            {
                // Every brush and font this method may have created is disposed here, including on
                // the early returns inside try.
                if (redbrush != null)
                    redbrush.Dispose();
                if (fillbrush != null)
                    fillbrush.Dispose();
                if (blackbrush != null)
                    blackbrush.Dispose();
                if (labelfont != null)
                    labelfont.Dispose();
            }
        }

        /// <summary>
        /// Dispatches label drawing by indicator mode. Tracker and Select map the mouse X to a
        /// clamped bar index and pass it to the graphs. CrossHair draws the cursor lines, the value
        /// and date boxes, and, when the setting is on, the tool chart label.
        /// </summary>
        private void PrintLabelValues(Graphics g, Point mp, IndicatorType type)
        {
            Pen gp = null;

            try
            {
                // A point right of the auk rectangle draws nothing in any mode.
                if (mp.X > auk.Right)
                    return;

                int drawIndex;
                int datex;

                switch (type)
                {
                    case IndicatorType.Tracker:
                        if (GraphDataSource == null)
                            return;

                        if (ChartBaseData.Count == 0)
                            return;

                        drawIndex = (int)Math.Floor((mp.X - XStart) / atl) + graphData.XOffset;

                        // Clamps the index to the range 0 through base count plus modified count
                        // minus 1. With 100 base bars and 5 modified bars, 120 becomes 104 and -3
                        // becomes 0.
                        drawIndex = drawIndex < 0 ? 0 : drawIndex;
                        drawIndex = drawIndex >= (ChartBaseData.Count + ModifiedData.Count)
                                        ? (ChartBaseData.Count + ModifiedData.Count) - 1
                                        : drawIndex;

                        foreach (var item in graphInstContainer.Values)
                        {
                            // Main graphs get the possibly recomputed index ber. The Equity graph
                            // gets the full PrintLabelValues and others get MovingLabelInfo only
                            // if they have a moving label. Among non-main graphs only Volume is
                            // labelled, and it always gets the unadjusted drawIndex.
                            if (item.IsMainGraph)
                            {
                                // For PE band graphs on daily EOD data, the index is recomputed
                                // against the band series. Its per-bar width is ChartPanelWidth
                                // divided by the band count in floating point, e.g. 800/300 gives
                                // 2.67. The band's first "Index" entry is the base offset.
                                if (item.GraphType.Contains(IndicatorKey.PEBandE))
                                {
                                    if (GraphKey.Interval.Equals("DAY") && GraphKey.GraphDataType == Constants.GraphDataType.EOD)
                                    {
                                        PEBand peb = (PEBand)item.CurrentIndicator;

                                        float qw = (float)ChartPanelWidth / peb.BandData["Index"].Count;

                                        // With XStart 40, mouse X 200 and qw 2.67, floor(160 /
                                        // 2.67) is 59, and a first Index entry of 1200 makes ber
                                        // 1259. ber is a field, so the value stays set after the
                                        // call.
                                        ber = (int)Math.Floor((mp.X - XStart) / qw) + Convert.ToInt32(peb.BandData["Index"][0]);

                                        // Only the lower bound is clamped here; ber can be past
                                        // the band's last entry.
                                        ber = ber < 0 ? 0 : ber;
                                    }
                                    else
                                    {
                                        ber = drawIndex;
                                    }
                                }
                                else
                                {
                                    ber = drawIndex;
                                }


                                if (item.GraphType == GetGraphDesigner(IndicatorKey.Equity).GraphType)
                                {
                                    item.PrintLabelValues(g, ber, mp, ChartPanel);
                                }
                                else if (item.HasMovingLabel)
                                {
                                    item.MovingLabelInfo(g, ber, mp, ChartPanel);
                                }
                            }
                            else
                            {
                                if (item.GraphType == IndicatorKey.Volume)
                                {
                                    item.MovingLabelInfo(g, drawIndex, mp, ChartPanel);
                                }
                            }
                        }
                        break;
                    case IndicatorType.Select:
                        // Select follows the Tracker path without the PE band adjustment, so every
                        // graph receives the same drawIndex.
                        if (ChartBaseData.Count == 0)
                            return;

                        drawIndex = (int)Math.Floor((mp.X - XStart) / atl) + graphData.XOffset;

                        drawIndex = drawIndex < 0 ? 0 : drawIndex;
                        // As in Tracker, the index is clamped to [0, base+modified-1].
                        drawIndex = drawIndex >= (ChartBaseData.Count + ModifiedData.Count)
                                        ? (ChartBaseData.Count + ModifiedData.Count) - 1
                                        : drawIndex;

                        foreach (var item in graphInstContainer.Values)
                        {
                            if (item.IsMainGraph)
                            {
                                if (item.GraphType == GetGraphDesigner(IndicatorKey.Equity).GraphType)
                                {
                                    item.PrintLabelValues(g, drawIndex, mp, ChartPanel);
                                }
                                else if (item.HasMovingLabel)
                                {
                                    item.MovingLabelInfo(g, drawIndex, mp, ChartPanel);
                                }
                            }
                            else
                            {
                                if (item.GraphType == IndicatorKey.Volume)
                                {
                                    item.MovingLabelInfo(g, drawIndex, mp, ChartPanel);
                                }
                            }
                        }
                        break;
                    case IndicatorType.CrossHair:
                        // The pen created here goes to PrintVerticalHorizontalLines and is
                        // disposed in finally.
                        gp = new Pen(InstanceManager.UserSettings.GraphTextColor, 1f);

                        PrintVerticalHorizontalLines(g, gp, mp, auk);

                        datex = mp.X;
                        // The date box flips to the left of the cursor when it would reach the
                        // right edge. With ChartPanelWidth 800, CrossHairPanelWidth 120 and mouse
                        // X 700, 820 is not below 800, so datex becomes 580.
                        if (datex + CrossHairPanelWidth < ChartPanelWidth) { datex = mp.X; } else { datex = mp.X - CrossHairPanelWidth; }

                        PrintLabelValues(g, mp.X, mp.Y, datex);


                        if (InstanceManager.UserSettings.ShowToolChartLabel)
                        {
                            int toolChartLabelStartX = mp.X;
                            int toolChartLabelStartY = mp.Y;
                            if (toolChartLabelStartX + ToolChartLabelPanelWidth < ChartPanelWidth) { toolChartLabelStartX = mp.X; } else { toolChartLabelStartX = toolChartLabelStartX - ToolChartLabelPanelWidth; }
                            // Horizontally the tool label flips like the date box. Vertically it
                            // sits 15 px below the cursor if it fits, otherwise it moves up by its
                            // own height.
                            if (toolChartLabelStartY + ToolChartLabelPanelHeight < ChartPanelHeight) { toolChartLabelStartY += 15; } else { toolChartLabelStartY = toolChartLabelStartY - ToolChartLabelPanelHeight; }
                            PrintSelectedToolChartLabel(g, toolChartLabelStartX, toolChartLabelStartY, new Point(mp.X, mp.Y));
                        }
                        break;
                    default:
                        // An unknown mode is only logged, and nothing is drawn.
                        SharedMemory.error.WriteLog(GeneralEvents.Reference, this, "Invalid Indicator Type " + type.ToString());
                        break;
                }
            }
            catch (System.Exception Err)
            {
                SharedMemory.error.ShowError(GeneralEvents.Reference, this, "ProcessGraph Error: \r\nSource: "
                    + Err.Source + "\r\nMessage: " + Err.Message);
            }
            finally
            {
                if (gp != null)
                    gp.Dispose();
            }
        }

        /// <summary>
        /// Variant used when DiffMovement is passed. Tracker gets its index from PixelToIndex
        /// instead of the inline formula, and the Equity graph receives MovingLabelInfo with
        /// DiffMovement. Select matches the other overload, and CrossHair draws nothing.
        /// </summary>
        private void PrintLabelValues(Graphics g, Point mp, IndicatorType type, bool DiffMovement)
        {
            try
            {
                if (mp.X > auk.Right)
                    return;

                int drawIndex;

                switch (type)
                {
                    case IndicatorType.Tracker:
                        // Tracker and Select here also return when the current series has no data
                        // items, as well as when the base data is empty.
                        if (GraphDataSource.CurrentSeries.DataItems.Count == 0)
                            return;
                        if (ChartBaseData.Count == 0)
                            return;

                        drawIndex = PixelToIndex(mp.X, false);

                        foreach (var item in graphInstContainer.Values)
                        {
                            if (item.IsMainGraph)
                            {
                                // Here the Equity graph gets the moving label with the
                                // DiffMovement flag rather than the full PrintLabelValues used in
                                // Select.
                                if (item.GraphType == GetGraphDesigner(IndicatorKey.Equity).GraphType)
                                {
                                    item.MovingLabelInfo(g, drawIndex, mp, ChartPanel, DiffMovement);
                                }
                                else if (item.HasMovingLabel)
                                {
                                    item.MovingLabelInfo(g, drawIndex, mp, ChartPanel);
                                }
                            }
                            else
                            {
                                if (item.GraphType == IndicatorKey.Volume)
                                {
                                    item.MovingLabelInfo(g, drawIndex, mp, ChartPanel);
                                }
                            }
                        }
                        break;
                    case IndicatorType.Select:
                        if (GraphDataSource.CurrentSeries.DataItems.Count == 0)
                            return;

                        if (ChartBaseData.Count == 0)
                            return;

                        drawIndex = (int)Math.Floor((mp.X - XStart) / atl) + graphData.XOffset;

                        drawIndex = drawIndex < 0 ? 0 : drawIndex;
                        drawIndex = drawIndex >= (ChartBaseData.Count + ModifiedData.Count)
                                        ? (ChartBaseData.Count + ModifiedData.Count) - 1
                                        : drawIndex;

                        foreach (var item in graphInstContainer.Values)
                        {
                            if (item.IsMainGraph)
                            {
                                if (item.GraphType == GetGraphDesigner(IndicatorKey.Equity).GraphType)
                                {
                                    item.PrintLabelValues(g, drawIndex, mp, ChartPanel);
                                }
                                else if (item.HasMovingLabel)
                                {
                                    item.MovingLabelInfo(g, drawIndex, mp, ChartPanel);
                                }
                            }
                            else
                            {
                                if (item.GraphType == IndicatorKey.Volume)
                                {
                                    item.MovingLabelInfo(g, drawIndex, mp, ChartPanel);
                                }
                            }
                        }
                        break;
                    case IndicatorType.CrossHair:
                        // Crosshair drawing is not handled by this overload; the call does
                        // nothing.
                        break;
                    default:
                        SharedMemory.error.WriteLog(GeneralEvents.Reference, this, "Invalid Indicator Type " + type.ToString());
                        break;
                }
            }
            catch (System.Exception Err)
            {
                SharedMemory.error.ShowError(GeneralEvents.Reference, this, "ProcessGraph Error: \r\nSource: "
                    + Err.Source + "\r\nMessage: " + Err.Message);
            }
        }

        /// <summary>
        /// Draws a vertical line at the cursor X across the full height of the region and a
        /// horizontal line at the cursor Y across its full width, both in the graph text color.
        /// </summary>
        private static void PrintVerticalHorizontalLines(Graphics g, Pen gp, Point mp, Rectangle crosshairregion)
        {
            try
            {
                // The pen passed in is replaced by a new pen. The caller's pen is not used, and
                // the new one is disposed here after drawing.
                gp = new Pen(InstanceManager.UserSettings.GraphTextColor, 1f);

                g.DrawLine(gp, mp.X, crosshairregion.Top, mp.X, crosshairregion.Bottom);
                g.DrawLine(gp, crosshairregion.Left, mp.Y, crosshairregion.Right, mp.Y);
                gp.Dispose();

            }
            catch (System.Exception Err)
            {
                // The full exception text is reported, and the sender is null because the method
                // is static.
                SharedMemory.error.ShowError(GeneralEvents.Reference, null, "PrintVerticalHorizontalLines Error: \r\nSource: "
                    + Err.ToString());
            }
        }

        /// <summary>
        /// Draws the interval caption in the lower right corner, such as "Weekly Data", and a
        /// second box with the "(NSE)" text above it. As a side effect it sets GraphIntervalType,
        /// and it stores the two rectangles in aul and aum.
        /// </summary>
        private void PrintLabelRegion(Graphics g)
        {
            Brush backbrush = null;
            Pen gborderpen = null;
            Font lblfont = null;
            Font smallfont = null;

            try
            {
                StringBuilder sb = new StringBuilder();

                gborderpen = new Pen(InstanceManager.UserSettings.GraphBorderColor);
                lblfont = new Font("Verdana", 12f);
                smallfont = new Font("Verdana", 8f);

                switch (CurrentGraphKey.GraphDataType)
                {
                    // OFFDAY only adds text and leaves GraphIntervalType as it was.
                    case Constants.GraphDataType.OFFDAY:
                        sb.Append(" EOD ").Append(CurrentGraphKey.Interval);
                        break;
                    case Constants.GraphDataType.EOD:
                        // An EOD interval not listed below adds no text and leaves
                        // GraphIntervalType unchanged.
                        switch (CurrentGraphKey.Interval)
                        {
                            case "DAY":
                                sb.Append("Daily Data");
                                GraphIntervalType = WinFormChartConstant.GraphIntervalType.DAILY;
                                break;
                            case "WEEK":
                                sb.Append("Weekly Data");
                                GraphIntervalType = WinFormChartConstant.GraphIntervalType.WEEKLY;
                                break;
                            case "MONTH":
                                sb.Append("Monthly Data");
                                GraphIntervalType = WinFormChartConstant.GraphIntervalType.MONTHLY;
                                break;
                            case "QUARTER":
                                sb.Append("Quarterly Data");
                                GraphIntervalType = WinFormChartConstant.GraphIntervalType.QUARTERLY;
                                break;
                            case "HALFYEAR":
                                sb.Append("HalfYearly Data");
                                GraphIntervalType = WinFormChartConstant.GraphIntervalType.HALFYEARLY;
                                break;
                            case "YEAR":
                                sb.Append("Yearly Data");
                                GraphIntervalType = WinFormChartConstant.GraphIntervalType.YEARLY;
                                break;
                        }
                        break;
                    case Constants.GraphDataType.INTRADAY:
                        // Only the pair intradayInterval -1 with EODOFFSET 0 selects the TICKS
                        // caption; the break inside the if ends this case. Any other value falls
                        // through to the minute caption, so intradayInterval 5 gives text starting
                        // "5 MIN (" followed by Interval.
                        if (CurrentGraphKey.intradayInterval == -1)
                        {
                            if (CurrentGraphKey.EODOFFSET == 0)
                            {
                                sb.Append(" TICKS  (" + CurrentGraphKey.Interval.ToString());
                                GraphIntervalType = WinFormChartConstant.GraphIntervalType.INTRADAY;
                                break;
                            }
                        }
                        int intradayInterval = CurrentGraphKey.intradayInterval;
                        sb.Append(intradayInterval.ToString() + " MIN (").Append(CurrentGraphKey.Interval);
                        GraphIntervalType = WinFormChartConstant.GraphIntervalType.INTRADAY;
                        break;
                    default:
                        sb.Append(" Default (").Append(CurrentGraphKey.Interval);
                        GraphIntervalType = WinFormChartConstant.GraphIntervalType.INTRADAY;
                        break;
                }

                SizeF sz = g.MeasureString(sb.ToString(), smallfont);
                backbrush = new SolidBrush(InstanceManager.UserSettings.GraphBorderColor);

                // The left edge is set so the measured text plus 5 px ends at the control's right
                // edge; with Width 1000 and text 80.4 wide, x is 1000 - 80 - 5 = 915. The top is
                // the status bar height above the bottom, and the width and height are the full
                // control size.
                aul = new Rectangle(Width - (int)sz.Width - 5, Height - UIGlobal.GetStatusBarHeight(), Width, Height);

                g.DrawRectangle(gborderpen, aul);

                // The caption is drawn with the border color brush at the top-left corner of aul.
                g.DrawString(sb.ToString(), smallfont, backbrush, aul.Left, aul.Top);

                // The second box starts 15 px from the right edge and 16 px above aul, with the
                // same height as aul.
                aum = new Rectangle(Width - 15, aul.Top - 16, aul.Right, aul.Bottom - aul.Top);

                g.DrawRectangle(gborderpen, aum);


                g.DrawString("(NSE)", lblfont, backbrush, aum.Left + 1, aum.Top - 1);

                return;
            }
            catch (System.Exception Err)
            {
                SharedMemory.error.ShowError(GeneralEvents.Reference, this, "PrintDateInfo Error: \r\nSource: "
                    + Err.Source + "\r\nMessage: " + Err.Message);
            }
            finally
            {
                if (backbrush != null)
                    backbrush.Dispose();
                if (gborderpen != null)
                    gborderpen.Dispose();
                if (lblfont != null)
                    lblfont.Dispose();
                if (smallfont != null)
                    smallfont.Dispose();
            }
        }

        /// <summary>
        /// Returns true only when the graph key the tool belongs to equals the key GenerateKey
        /// produces for the mouse point. A blank or whitespace key returns false.
        /// </summary>
        public bool IsToolMovedOnSameGraph(ITool toolObj, Point MouseMovePoint)
        {
            try
            {
                string toolObjGraphKey = GetToolObjBelongToWhichGraphCategory(toolObj);
                // A null key would throw on Trim and end in the catch, which also returns false.
                if (toolObjGraphKey.Trim().Length == 0)
                    return false;

                if (toolObjGraphKey == GenerateKey(MouseMovePoint.X, MouseMovePoint.Y))
                    return true;
                else
                    return false;
            }
            catch (Exception Err)
            {
                SharedMemory.error.ShowError(GeneralEvents.Reference, this, "ProcessTool Error: \r\nSource: "
                    + Err.Source + "\r\nMessage: " + Err.Message);
                return false;
            }
        }
    }
}
