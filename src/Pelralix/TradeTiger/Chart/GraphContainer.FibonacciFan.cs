/*
 * Draws a Fibonacci fan tool onto the chart's Graphics as part of GraphContainer, using the
 * control's shared pens, brush, fonts, tooltip and per-instrument graph map. DrawFibFan checks the
 * tool and its instrument, turns the two anchor times into panel x positions and the two prices
 * into panel y positions, and draws the main trend line while the tool is selected and being moved
 * or dragged. For each percentage in RetacementFibSeries it works out a level price, draws that
 * level's horizontal line, a ray from the start point and a label, and shows a tooltip of the
 * tool's alerts when the mouse is over the label. It then marks alert trigger points with circled
 * symbols and clears IsNewLine; exceptions are logged, not rethrown.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Data;
using System.Xml.Linq;
using System.Timers;

using Pelralix.TradeTiger.Tools;
using static Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Global;

using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Research;
using System.Diagnostics;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
    {
        private void DrawFibFan(Graphics g, ITool tool)
        {
            Point startPoint, endPoint;

            try
            {
                string priceText = string.Empty;
                // The old pen is disposed before it is replaced, because this method runs on each
                // repaint and would otherwise leave one undisposed pen behind per call.
                if (aqx != null) aqx.Dispose();
                aqx = new Pen(ChartSettings.Current.TriggerColor);
                // Other tool types are ignored; the method draws only when the tool is a
                // FibonacciFan.
                FibonacciFan fibfan = tool as FibonacciFan;
                if (fibfan == null) return;
                arn.Color = fibfan.MainLineColor;
                arn.DashStyle = fibfan.MainLineStyle;
                arn.Width = fibfan.LineWidth;

                GraphDesigner graph;
                int intTmp1, intTmp2;
                string insID = PrintInstName(fibfan);
                // A blank instrument name stops drawing before any instrument key or graph lookup.
                if (insID.Trim().Length == 0) return;

                // A null Start or ThreeEighth is reported and the tool is not drawn.
                if (fibfan.Start == null || fibfan.ThreeEighth == null)
                {
                    ShowException(fibfan, ToolType.fibonacci);
                    return;
                }

                // A missing instrument key is reported and the tool is not drawn.
                if (graphInstContainer.ContainsKey(insID) == false)
                {
                    ShowToolKeyException(fibfan, ToolType.fibonacci);
                    return;
                }

                // The graph for this instrument supplies the display rectangle and the panel
                // bounds that every drawing step below clips against.
                graph = graphInstContainer[insID];

                aqt.Color = fibfan.MainLineColor;

                float xPos1 = 0, yPos1 = 0;
                int intX = 0, intY = 0;
                // Bar indices for both anchors come from their time values; only non-highlowchart
                // data also passes the anchor date texts, and highlowchart data passes empty text.
                if (this.GraphProperties.DataType != GraphDataType.highlowchart)
                {
                    intX = GetBarIndex(fibfan.Start.TimeValue, fibfan.StartDateText);
                    intY = GetBarIndex(fibfan.ThreeEighth.TimeValue, fibfan.EndDateText);
                }
                else
                {
                    intX = GetBarIndex(fibfan.Start.TimeValue, "");
                    intY = GetBarIndex(fibfan.ThreeEighth.TimeValue, "");

                }

                // On this path the positions come from bar offsets instead of times.
                if (insID == Global.CookieConstants.ToolType.RetracementBar)
                {
                    // GetBarCount minus one gives the last usable offset, and BarIndex is clamped
                    // to it. For example, with 50 bars max is 49, so a BarIndex of 60 places both
                    // points at intX + 49 and intY + 49.
                    int max = GetBarCount(fibfan.Start.DateTime);
                    max--;
                    if (fibfan.BarIndex <= max)
                    {
                        xPos1 = BarToPanelX(intX + fibfan.BarIndex);
                        yPos1 = BarToPanelX(intY + fibfan.DistBarIndex);
                    }
                    else
                    {
                        xPos1 = BarToPanelX(intX + max);
                        yPos1 = BarToPanelX(intY + max);
                    }
                }
                else if (this.GraphProperties.DataType != GraphDataType.highlowchart)
                {
                    xPos1 = ConvertToPanelX(fibfan.Start.TimeValue, fibfan.StartDateText);
                    yPos1 = ConvertToPanelX(fibfan.ThreeEighth.TimeValue, fibfan.EndDateText);
                }
                else
                {
                    xPos1 = ConvertToPanelX(fibfan.Start.TimeValue, "");
                    yPos1 = ConvertToPanelX(fibfan.ThreeEighth.TimeValue, "");
                }
                // When either x conversion returns -99999, nothing further is drawn.
                if (xPos1 == -99999 || yPos1 == -99999)
                {
                    return;
                }

                // The bars under the two x positions are stored on the tool, so the tool keeps the
                // bars it was last drawn at.
                fibfan.CurrentIntBar = GetBarAtX((int)xPos1, false);

                fibfan.CurrentY = GetBarAtX((int)yPos1, false);

                // When future price data is loaded and the start anchor is earlier than its first
                // date, or the end anchor is later than its last date, the fan is not drawn.
                if (lstPriceDataFut.Count > 0 && (lstPriceDataFut[0].Date > fibfan.Start.DateTime || lstPriceDataFut[lstPriceDataFut.Count - 1].Date < fibfan.ThreeEighth.DateTime))
                    return;

                // Despite the variable names, these are the pixel y positions of the start and end
                // prices, found through the price overload that takes the instrument key.
                intTmp1 = (int)ConvertToPanelX(fibfan.StartPrice, insID);
                intTmp2 = (int)ConvertToPanelX(fibfan.EndPrice, insID);

                aql.Width = fibfan.LineWidth;
                aql.DashStyle = fibfan.MainLineStyle;
                // Only the currently selected tool gets its pens refreshed and can draw its main
                // trend line.
                if (fibfan.ToolName == ToolSelection.SelectedToolName)
                {
                    aql.Color = fibfan.MainLineColor;
                    aql.Width = fibfan.LineWidth;
                    aql.DashStyle = fibfan.MainLineStyle;
                    arn.Color = fibfan.MainLineColor;
                    arn.DashStyle = fibfan.MainLineStyle;
                    arn.Width = fibfan.LineWidth;
                    // The Dash style is replaced by an explicit 4-on, 4-off pattern on both pens.
                    if (fibfan.MainLineStyle == DashStyle.Dash)
                    {
                        aql.DashPattern = new float[] { 4f, 4f };
                        arn.DashPattern = new float[] { 4f, 4f };
                    }

                    // The trend line is drawn only while moving or dragging, or while selecting
                    // with a mouse button held and the tool's NX1 and NX2 differing.
                    if (ToolSelection.DrawingState == IndicatorType.Move || ToolSelection.DrawingState == IndicatorType.Drag || ((ToolSelection.DrawingState == IndicatorType.Select) && Control.MouseButtons != MouseButtons.None && fibfan.NX1 != fibfan.NX2))
                    {
                        // If both ends lie inside the display rectangle, the full line is drawn
                        // with arn. Otherwise, when one end is below the lower panel edge and the
                        // other end is inside, the line is cut where it crosses the graph edge and
                        // drawn with aql. In any other case no trend line is drawn.
                        if (graph.DisplayRectangle.Contains((int)xPos1, intTmp1) && graph.DisplayRectangle.Contains((int)yPos1, intTmp2))
                        {
                            g.DrawLine(arn, xPos1, intTmp1, yPos1, intTmp2);
                        }
                        else if (intTmp1 >= graph.BottomPanelY + graph.DisplayRectangle.Height && graph.DisplayRectangle.Contains((int)yPos1, intTmp2))
                        {
                            PointF PiercingPoint = GetPiercingPointInLine(graph, new PointF(yPos1, intTmp2), new PointF(xPos1, intTmp1), IsPosSlope(xPos1, yPos1, intTmp1, intTmp2), false, true);
                            g.DrawLine(aql, PiercingPoint.X, PiercingPoint.Y, yPos1, intTmp2);
                        }
                        else if (intTmp2 >= graph.BottomPanelY + graph.DisplayRectangle.Height && graph.DisplayRectangle.Contains((int)xPos1, intTmp1))
                        {
                            PointF PiercingPoint = GetPiercingPointInLine(graph, new PointF(xPos1, intTmp1), new PointF(yPos1, intTmp2), IsPosSlope(xPos1, yPos1, intTmp1, intTmp2), false, true);
                            g.DrawLine(aql, xPos1, intTmp1, PiercingPoint.X, PiercingPoint.Y);
                        }
                    }
                }

                if ((fibfan.ToolName == ToolSelection.SelectedToolName && ToolSelection.DrawingState == IndicatorType.Move) || (fibfan.ToolName == ToolSelection.SelectedToolName && ToolSelection.DrawingState == IndicatorType.Drag))
                {
                    aql.Color = fibfan.MainLineColor;
                }
                else
                {
                    aql.Color = fibfan.MainLineColor;
                }

                // Both points pair an x position with its price y position; startPoint.X is also
                // used below for label placement.
                startPoint = new Point((int)xPos1, intTmp1);
                endPoint = new Point((int)yPos1, intTmp2);
                priceText = string.Empty;
                ast.Color = fibfan.MainLineColor;
                int h = 0;

                // The price range is taken as an absolute value, so each level is measured away
                // from StartPrice toward EndPrice whichever of the two is higher.
                float _sngFibPriceRange = Math.Abs(fibfan.StartPrice - fibfan.EndPrice);

                foreach (float num4 in fibfan.RetacementFibSeries)
                {
                    h++;
                    string str = string.Empty;

                    // Series values are percentages. For example, StartPrice 100, EndPrice 120 and
                    // 61.8 give 20 × 61.8 / 100 = 12.36, so the level is 112.36; with the prices
                    // swapped the level is 120 − 12.36 = 107.64.
                    float dblFibPos = (_sngFibPriceRange * num4) / 100f;
                    if (fibfan.StartPrice < fibfan.EndPrice)
                        dblFibPos = fibfan.StartPrice + dblFibPos;
                    else
                        dblFibPos = fibfan.StartPrice - dblFibPos;
                    float xAfterFibUpd = ConvertToPanelX(dblFibPos, insID);
                    // Levels whose pixel y is NaN or infinite are skipped entirely, with no line,
                    // label or tooltip.
                    if (float.IsNaN(xAfterFibUpd))
                    {
                        continue;
                    }
                    if (float.IsInfinity(xAfterFibUpd))
                    {
                        continue;
                    }
                    // This price string is both the label's price text and the key that alerts are
                    // matched against through AlertDateTime.
                    priceText = dblFibPos.ToString();
                    if (fibfan.Alerts.Count > 0)
                    {
                        // The label shows how many matching alerts do not have status "Y". For
                        // example, 3 matches of which 1 is "Y" gives the prefix "(2)".
                        var q = fibfan.Alerts.Where(x => x.AlertDateTime == priceText);
                        if (q.Count() > 0)
                        {
                            var alertlist = q.Where(x => x.Alertstatus == "Y");
                            int cnt = q.Count() - alertlist.Count();
                            if (cnt > 0)
                            {
                                str = "(" + cnt + ")";
                            }
                        }

                    }
                    // The ratio is the percentage divided by 100, so 61.8 appears as 0.618, for
                    // example "0.618 - 112.36" when both ratio and price are shown.
                    if (fibfan.ShowRetracement && fibfan.ShowPrice)
                    {
                        str = str + (num4 / 100f).ToString() + " - " + priceText;
                    }
                    else if (fibfan.ShowRetracement)
                    {
                        str = str + (num4 / 100f).ToString();
                    }
                    else if (fibfan.ShowPrice)
                    {
                        str = str + priceText;
                    }

                    // Nothing for this level is drawn when the start x is at or beyond PlotRight,
                    // though the label code below still runs.
                    if (startPoint.X < graph.PlotRight)
                    {
                        // When the start is left of the end, the horizontal level line runs from
                        // startPoint.X to endPoint.X. The ray runs from the start point through
                        // (end x, level y) as far as the piercing point, and each part is drawn
                        // only if its y values fall inside the panel's vertical band.
                        if (xPos1 < yPos1)
                        {
                            PointF tpf = GetPiercingPointInLine(graph, new PointF(xPos1, intTmp1), new PointF(yPos1, xAfterFibUpd), IsPosSlope(xPos1, yPos1, intTmp1, xAfterFibUpd), true, false);
                            if (xAfterFibUpd < graph.TopPanelHeight + graph.TopGap && xAfterFibUpd >= graph.BottomPanelY)
                            {
                                g.DrawLine(aql, startPoint.X, xAfterFibUpd, endPoint.X, xAfterFibUpd);
                            }
                            if (intTmp1 < graph.TopPanelHeight + graph.TopGap && intTmp1 >= graph.BottomPanelY)
                            {
                                if (tpf.Y <= graph.TopPanelHeight + graph.TopGap && tpf.Y >= graph.BottomPanelY)
                                {
                                    g.DrawLine(aql, xPos1, intTmp1, tpf.X, tpf.Y);
                                }
                            }
                        }
                        else if (xPos1 > yPos1)
                        {
                            PointF tpf2 = GetPiercingPointInLine(graph, new PointF(xPos1, intTmp1), new PointF(yPos1, xAfterFibUpd), IsPosSlope(xPos1, yPos1, intTmp1, xAfterFibUpd), false, true);
                            if (xAfterFibUpd < graph.TopPanelHeight + graph.TopGap && xAfterFibUpd >= graph.BottomPanelY)
                            {
                                g.DrawLine(aql, endPoint.X, xAfterFibUpd, startPoint.X, xAfterFibUpd);
                            }
                            if (intTmp1 < graph.TopPanelHeight + graph.TopGap && intTmp1 >= graph.BottomPanelY)
                            {
                                if (tpf2.Y <= graph.TopPanelHeight + graph.TopGap && tpf2.Y >= graph.BottomPanelY)
                                {
                                    g.DrawLine(aql, xPos1, intTmp1, tpf2.X, tpf2.Y);
                                }
                            }
                        }
                    }
                    ast.Color = fibfan.MainLineColor;

                    SizeF szLabel = g.MeasureString(str, aui);
                    Point ptLabel = new Point();

                    // The label sits just above the level line at the start x. If it would
                    // overflow WidthPanel1 it is right-aligned to WidthPanel1, but only when the
                    // start x is still inside the display width. If the start x is zero or
                    // negative, the label is drawn at x 0.
                    if (xAfterFibUpd < graph.TopPanelHeight + graph.TopGap && xAfterFibUpd >= graph.BottomPanelY)
                    {
                        if (startPoint.X > 0)
                        {
                            if (startPoint.X + szLabel.Width < this.WidthPanel1)
                            {
                                g.DrawString(str, aui, ast, startPoint.X, xAfterFibUpd - szLabel.Height);
                                ptLabel = new Point(startPoint.X, (int)(xAfterFibUpd - szLabel.Height));
                            }
                            else
                            {
                                if (startPoint.X < graph.DisplayRectangle.Width)
                                {
                                    graph = graphInstContainer[insID];
                                    g.DrawString(str, aui, ast, this.WidthPanel1 - szLabel.Width, xAfterFibUpd - szLabel.Height);
                                    ptLabel = new Point((int)(this.WidthPanel1 - szLabel.Width), (int)(xAfterFibUpd - szLabel.Height));
                                }
                            }
                        }
                        else
                        {
                            g.DrawString(str, aui, ast, 0f, xAfterFibUpd - szLabel.Height);
                            ptLabel = new Point(0, (int)(xAfterFibUpd - szLabel.Height));
                        }
                    }

                    // The tool comment goes only with the first level in the series. It is placed
                    // left of the start x with a 5-pixel gap, and szLabel and ptLabel then
                    // describe the comment rather than the level label.
                    if (h == 1)
                    {
                        if (fibfan.FirstInstanceComment)
                        {
                            if (xAfterFibUpd <= graph.TopPanelHeight + graph.TopGap && xAfterFibUpd >= graph.BottomPanelY)
                            {
                                if (startPoint.X > 0)
                                {
                                    szLabel = g.MeasureString(fibfan.Comment, aui);
                                    if (startPoint.X + szLabel.Width < this.WidthPanel1)
                                    {
                                        g.DrawString(fibfan.Comment, aui, ast, startPoint.X - szLabel.Width - 5f, xAfterFibUpd - szLabel.Height);
                                        ptLabel = new Point((int)(startPoint.X - szLabel.Width - 5f), (int)(xAfterFibUpd - szLabel.Height));
                                    }
                                    else
                                    {
                                        if (startPoint.X < graph.DisplayRectangle.Width)
                                        {
                                            graph = graphInstContainer[insID];
                                            g.DrawString(fibfan.Comment, aui, ast, this.WidthPanel1 - szLabel.Width - 5f, xAfterFibUpd - szLabel.Height);
                                            ptLabel = new Point((int)(this.WidthPanel1 - szLabel.Width - 5f), (int)(xAfterFibUpd - szLabel.Height));
                                        }
                                    }
                                }
                                else
                                {
                                    // Unlike the other branches, a comment at x 0 is drawn at the
                                    // level's y itself instead of above it.
                                    g.DrawString(fibfan.Comment, aui, ast, 0f, xAfterFibUpd);
                                    ptLabel = new Point(0, (int)xAfterFibUpd);
                                }
                            }
                        }

                    }

                    try
                    {
                        // The hover area is the last label position and size recorded for this
                        // level. If no label was placed, ptLabel stays at (0,0) while szLabel
                        // keeps the measured size.
                        Rectangle rect = new Rectangle(ptLabel.X, ptLabel.Y, (int)szLabel.Width, (int)szLabel.Height);
                        if (rect.Contains(MouseMovePoint))
                        {
                            if (fibfan.Alerts != null && fibfan.Alerts.Count > 0)
                            {
                                var x = new StringBuilder();
                                foreach (AlertList sa in fibfan.Alerts)
                                {
                                    x.Append(sa.AlertDateTime.ToString());
                                    x.Append("\t");
                                    x.Append(sa.Time.ToString()).Append(", ").Append(sa.AlertMessage);
                                    if (sa.Alertstatus == "Y")
                                    {
                                        x.Append("(Alerted)\n ");
                                    }
                                    else if (sa.Alertstatus == "D")
                                    {
                                        if (sa.Time.ToString().Contains("TriggerPrice"))
                                        {
                                            x.Append("(Triggered)\n ");
                                        }
                                    }
                                    float price = sa.Price;
                                    x.Append("Price :").Append(price.ToString());
                                    x.Append(Environment.NewLine);
                                }
                                // Each alert becomes one line with its price appended. The line
                                // breaks at both ends are trimmed before the tooltip is shown at
                                // the mouse point.
                                toolA.Show(x.ToString().Trim(Environment.NewLine.ToCharArray()), this, MouseMovePoint);
                            }
                            else
                            {
                                baj.SetToolTip(this, String.Empty);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        LogWriter.Writer(GeneralEvents.Reference, this, "Unable to create alert messages, "
                            + ex.Message + ", " + ex.StackTrace);
                    }
                }

                try
                {
                    if (fibfan.Alerts != null)
                    {

                        if (ChartSettings.Current.ShowAlertTriggers == true)
                        {
                            // Trigger markers are drawn only when the global ShowAlertTriggers
                            // setting is on and the alert has a trigger time.
                            var a = fibfan.Alerts.Where(x => x.TriggDayTime != null);
                            foreach (AlertList alert in a)
                            {
                                SizeF sz;
                                int trigisec = 0;
                                string trigtime;
                                float xPosition;

                                // The trigger time is packed into an HHmmss integer, so 09:15:30
                                // becomes 91530. That integer is the x input, with the full date
                                // text for non-highlowchart data and ", " for highlowchart data.
                                int.TryParse(alert.TriggDayTime.Value.ToString("HHmmss"), out trigisec);
                                trigtime = alert.TriggDayTime.Value.ToString("dd/MMM/yyyy:HH:mm:ss");
                                if (this.GraphProperties.DataType == GraphDataType.highlowchart)
                                {
                                    xPosition = this.ConvertToPanelX(trigisec, ", ");
                                }
                                else
                                {
                                    xPosition = this.ConvertToPanelX(trigisec, trigtime);
                                }

                                float yPosition = ConvertToPanelX((float)Convert.ToDouble(alert.TriggPrice.Value), insID);
                                char num = '☼';

                                string s = num.ToString();
                                sz = g.MeasureString(s, HeadFont);
                                // The marker box's size comes from measuring the symbol in
                                // HeadFont, and its top-left corner is at the trigger point. The
                                // symbol itself is drawn with aqz and centred horizontally inside
                                // the circle.
                                rectTrigSymbol = new Rectangle((int)xPosition, (int)yPosition, (int)sz.Width, (int)sz.Height);
                                g.DrawEllipse(aqx, rectTrigSymbol);
                                g.DrawString(s, aqz, ast, rectTrigSymbol.X + (rectTrigSymbol.Width) / 2 - (int)(sz.Width / 2f), rectTrigSymbol.Y);

                                // The marker rectangle is stored on the alert so the alert keeps
                                // where its symbol was last drawn.
                                alert.drawarea = rectTrigSymbol;
                            }
                        }
                    }

                }
                catch (Exception ex)
                {
                    LogWriter.Writer(GeneralEvents.Reference, this, "Unable to create draw tiangeles" + ", "
                         + ex.Message + ", " + ex.StackTrace);

                }
                // IsNewLine is cleared only after a full pass. Early returns and exceptions leave
                // it unchanged.
                fibfan.IsNewLine = false;
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.Global.LogWriter.Writer(GeneralEvents.Reference, this, "Unable to draw fibfan" + ", " + ex.Message + ", " + ex.StackTrace);

            }
        }
    }
}
