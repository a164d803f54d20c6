/*
 * Paints supply and demand price zones and retracement level lines for the TZI indicators onto the
 * chart's Graphics surface. The zone painters filter a zone list, keep only zones whose start and
 * end epochs fall inside the visible bar range, and turn each zone into screen coordinates through
 * GetZonePoints or GetBSEZonePoints. Each such zone is drawn as an outlined, translucent rectangle
 * with its High value above it and its Low value below it. AdvanceIndicatorTZIPlusSupDem is the
 * public entry point: it finds the TZI plus study in graphInstContainer and dispatches to
 * DrawSifoCircuitZones and DrawNormalZones. The painters read the shared fields ChartBaseData,
 * graphData and graphInstContainer and the "__YAXISR0__" axis entry, and the drawing methods log
 * exceptions through GeneralEvents instead of rethrowing them.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Timers;
using System.Windows.Forms;

using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Global;
using Buffer = System.Buffer;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Draws each zone in priceZones that passes the flag filter and lies within the visible
        /// bars. A zone is shown when at least one of its categories is both enabled and matched;
        /// circuit zones also need IsHalted and SIFO zones also need IsStocksInFNo. isShowHalted
        /// does not filter anything; it makes GetZonePoints stretch the zone to the right edge. The
        /// three GDI objects are owned by this call and disposed in finally, even when drawing
        /// throws and the exception is logged.
        /// </summary>
        private void DrawZones(Graphics dc, ZoneDetails[] priceZones, bool isShowHalted, bool isShowSIFO, bool isShowCircuit, bool isShowNormal, bool isShowBSE, bool isShowCPM)
        {
            Pen p = null;
            SolidBrush baseBrush = null, txtBrush = null;
            try
            {
                // cr starts as the base colour and is reassigned for every zone below, before each
                // fill.
                Color cr = ColorsHolder.GetBaseColor();
                baseBrush = new SolidBrush(Color.FromArgb(ColorsHolder.GetAlfaBlue(ColorsHolder.GetBaseColor()), cr));
                txtBrush = new SolidBrush(ColorsHolder.GetGroupColor(ColorsHolder.GetBaseColor()));
                p = new Pen(txtBrush);
                foreach (var item in priceZones)
                {
                    bool isVisible = (isShowCircuit && item.IsCircuitZone && item.IsHalted)
                        || (isShowSIFO && item.IsSIFOZone && item.IsStocksInFNo)
                        || (isShowBSE && item.IsBSEZone)
                        || (isShowNormal && item.IsNormalZone)
                        || (isShowCPM && item.IsCPMZone);
                    if (!isVisible)
                    {
                        continue;
                    }
                    // Symbols starting with "." take the index background colour; all others take
                    // the base colour.
                    if (item.Symbol.StartsWith("."))
                        cr = ColorsHolder.GetIndexBGClr();
                    else
                    {
                        cr = ColorsHolder.GetBaseColor();
                    }
                    // A zone is drawn only when the bars at graphData.FromIndex and ToIndex exist
                    // and its non-zero start and end epochs lie between their epochs. A zone that
                    // starts before the visible window or ends after it is skipped entirely rather
                    // than clipped.
                    if ((ChartBaseData != null && graphData != null) && (ChartBaseData.Count >= graphData.FromIndex && ChartBaseData.Count >= graphData.ToIndex && ChartBaseData[graphData.FromIndex] != null && ChartBaseData[graphData.ToIndex] != null && item != null))
                    {
                        if ((item.StartEpoch != 0 && item.EndEpoch != 0) && (item.StartEpoch >= ChartBaseData[graphData.FromIndex].Epoch && item.EndEpoch <= ChartBaseData[graphData.ToIndex].Epoch))
                        {
                            float startX, endX, _y, _y2;
                            // GetZonePoints returns values in the order start x, end x, High y,
                            // Low y. So here _y is the vertical position of High and _y2 that of
                            // Low.
                            GetZonePoints(isShowHalted, item, out startX, out endX, out _y, out _y2);

                            // Zones ending past the right axis client width are skipped. When
                            // isShowHalted forced endX to exactly that width, the strict > test
                            // keeps the zone.
                            if (endX > (int)graphInstContainer["__YAXISR0__"].RecClientArea.Width)
                                continue;
                            //start
                            string startVal;
                            float _val = item.High;
                            startVal = _val.ToString();
                            // Width and height are absolute differences but the origin stays at
                            // (startX, _y), so the rectangle covers the zone only when startX is
                            // left of endX and _y is above _y2.
                            dc.DrawRectangle(p, startX, _y, Math.Abs(startX - endX), Math.Abs(_y - _y2));
                            // The fill's alpha comes from the base colour's setting while its RGB
                            // comes from cr, so index zones get a translucent index colour.
                            baseBrush.Color = Color.FromArgb(ColorsHolder.GetAlfaBlue(ColorsHolder.GetBaseColor()), cr);
                            dc.FillRectangle(baseBrush, startX, _y, Math.Abs(startX - endX), Math.Abs(_y - _y2));
                            SizeF strSize = dc.MeasureString(startVal, aqb);
                            // The High label is lifted by its own measured height to sit just
                            // above the High edge; the Low label below sits 2 pixels under the Low
                            // edge.
                            dc.DrawString(startVal, aqb, txtBrush, new Point((int)startX, (int)(_y - strSize.Height)));

                            _val = item.Low;
                            startVal = _val.ToString();
                            dc.DrawString(startVal, aqb, txtBrush, new Point((int)startX, (int)(_y2 + 2)));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLog(this, string.Concat("DrawZones", ex.Message, "Debug", ex.StackTrace));
            }
            finally
            {
                if (p != null)
                    p.Dispose();
                if (baseBrush != null)
                    baseBrush.Dispose();
                if (txtBrush != null)
                    txtBrush.Dispose();
            }
        }

        /// <summary>
        /// Draws the newest CPM zones of a TZICandleMarker, limited per side by its SupplyZoneCount
        /// and DemandZoneCount properties. The selection is rebuilt in the shared sortedList field
        /// on every call. Drawing then mirrors DrawZones, except that IsShowGriddedData decides
        /// whether zones stretch to the right edge and the label font is built from ColorsHolder
        /// settings.
        /// </summary>
        private void DrawTZIZones(Graphics dc, TZICandleMarker tzi)
        {
            SolidBrush txtBrush = null;
            Pen p = null;
            SolidBrush baseBrush = null;
            try
            {
                // sortedList is cleared first so zones from the previous paint are not drawn
                // again.
                sortedList.Clear();
                Color cr = ColorsHolder.GetBaseColor();
                // These unboxing casts need PropertyValue entries holding a bool and ints; an
                // entry of another type throws InvalidCastException, which the catch logs, and
                // nothing is drawn.
                bool isShowGriddedData = (bool)tzi.PropertyValue[PropertyConstants.IsShowGriddedData];
                // The three GDI objects start black and are recoloured for each zone before use.
                txtBrush = new SolidBrush(Color.Black);
                p = new Pen(Color.Black);
                baseBrush = new SolidBrush(Color.Black);
                int supplyCount = (int)tzi.PropertyValue[PropertyConstants.SupplyZoneCount];
                int demandCount = (int)tzi.PropertyValue[PropertyConstants.DemandZoneCount];
                int count = 0;
                if (supplyCount > 0)
                {
                    if (tzi.SupplyZones != null)
                    {
                        // Walks SupplyZones from the end so the newest entries are taken first,
                        // and only CPM zones count toward the limit. For example, with supplyCount
                        // 2 and CPM zones at indexes 1, 3 and 4, indexes 4 and 3 are added and the
                        // loop stops.
                        for (int i = tzi.SupplyZones.Count - 1; i >= 0; i--)
                        {
                            if (tzi.SupplyZones[i].IsCPMZone)
                            {
                                count++;
                                sortedList.Add(tzi.SupplyZones[i]);
                                if (count >= supplyCount)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
                // The counter is reset so the demand limit applies on its own; demand zones are
                // appended after the supply zones, again newest first.
                count = 0;
                if (demandCount > 0)
                {
                    // DemandZones must be non-null whenever demandCount is positive; otherwise the
                    // exception ends this paint in the catch below.
                    for (int i = tzi.DemandZones.Count - 1; i >= 0; i--)
                    {
                        if (tzi.DemandZones[i].IsCPMZone)
                        {
                            count++;
                            sortedList.Add(tzi.DemandZones[i]);
                            if (count >= demandCount)
                            {
                                break;
                            }
                        }
                    }
                }
                foreach (var item in sortedList)
                {
                    if (item.Symbol.StartsWith("."))
                        cr = ColorsHolder.GetIndexBGClr();
                    else
                    {
                        cr = ColorsHolder.GetBaseColor();
                    }
                    if ((ChartBaseData != null && graphData != null) && (ChartBaseData.Count >= graphData.FromIndex && ChartBaseData.Count >= graphData.ToIndex && ChartBaseData[graphData.FromIndex] != null && ChartBaseData[graphData.ToIndex] != null && item != null))
                    {
                        if ((item.StartEpoch != 0 && item.EndEpoch != 0) && (item.StartEpoch >= ChartBaseData[graphData.FromIndex].Epoch && item.EndEpoch <= ChartBaseData[graphData.ToIndex].Epoch))
                        {
                            float startX, endX, _y, _y2;
                            // IsShowGriddedData is passed as the stretch flag, so when it is true
                            // every zone's end x becomes the right axis client width.
                            GetZonePoints(isShowGriddedData, item, out startX, out endX, out _y, out _y2);

                            if (endX > (int)graphInstContainer["__YAXISR0__"].RecClientArea.Width)
                                continue;
                            // Pen and text brush share the group colour of the base colour,
                            // assigned for each zone.
                            txtBrush.Color = ColorsHolder.GetGroupColor(ColorsHolder.GetBaseColor());
                            string startVal;
                            float _val = item.High;
                            startVal = _val.ToString();
                            p.Color = txtBrush.Color;
                            dc.DrawRectangle(p, startX, _y, Math.Abs(startX - endX), Math.Abs(_y - _y2));
                            baseBrush.Color = Color.FromArgb(ColorsHolder.GetAlfaBlue(ColorsHolder.GetBaseColor()), cr);
                            dc.FillRectangle(baseBrush, startX, _y, Math.Abs(startX - endX), Math.Abs(_y - _y2));
                            // Unlike DrawZones, which uses the shared aqb font, these labels use
                            // the font name and size taken from ColorsHolder.
                            Font zoneFont = new Font(ColorsHolder.GetFontName(ColorsHolder.GetBaseColor()), ColorsHolder.GetFontSize(ColorsHolder.GetBaseColor()));
                            SizeF strSize = dc.MeasureString(startVal, zoneFont);
                            dc.DrawString(startVal, zoneFont, txtBrush, new Point((int)startX, (int)(_y - strSize.Height)));

                            _val = item.Low;
                            startVal = _val.ToString();
                            dc.DrawString(startVal, zoneFont, txtBrush, new Point((int)startX, (int)(_y2 + 2)));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The entry is tagged "DrawZones", the same prefix DrawZones uses, so log entries
                // from the two methods share a label.
                GeneralEvents.Reference.OnLog(this, string.Concat("DrawZones", ex.Message, "Debug", ex.StackTrace));
            }
            finally
            {
                if (txtBrush != null)
                    txtBrush.Dispose();
                if (p != null)
                    p.Dispose();
                if (baseBrush != null)
                    baseBrush.Dispose();
            }
        }

        /// <summary>
        /// Converts a zone into four screen values, returned in the order start x, end x, High y,
        /// Low y despite the parameter names. The start and end type numbers are rendered as
        /// comma-grouped strings and passed, with the epochs, to the GetYPos overload that takes an
        /// int and a string. Prices go through the overload that takes a price and the axis name.
        /// </summary>
        private void GetZonePoints(bool inDisplayHalted, ZoneDetails item, out float x, out float y, out float x2, out float y2)
        {
            string zp2 = string.Empty, zp1 = string.Empty;

            // A 5-digit value splits into groups of 1, 2 and 2 digits and a 6-digit one into 2, 2
            // and 2, so 93000 becomes "9,30,00" and 151500 becomes "15,15,00". Any other length
            // leaves the string empty.
            if (item.ZoneStartType.ToString().Length == 5)
            {
                zp2 = item.ZoneStartType.ToString().Substring(0, 1) + "," + item.ZoneStartType.ToString().Substring(1, 2) + "," + item.ZoneStartType.ToString().Substring(3, 2);
            }
            else if (item.ZoneStartType.ToString().Length == 6)
            {
                zp2 = item.ZoneStartType.ToString().Substring(0, 2) + "," + item.ZoneStartType.ToString().Substring(2, 2) + "," + item.ZoneStartType.ToString().Substring(4, 2);
            }

            if (item.ZoneEndType.ToString().Length == 5)
            {
                zp1 = item.ZoneEndType.ToString().Substring(0, 1) + "," + item.ZoneEndType.ToString().Substring(1, 2) + "," + item.ZoneEndType.ToString().Substring(3, 2);
            }
            else if (item.ZoneEndType.ToString().Length == 6)
            {
                zp1 = item.ZoneEndType.ToString().Substring(0, 2) + "," + item.ZoneEndType.ToString().Substring(2, 2) + "," + item.ZoneEndType.ToString().Substring(4, 2);
            }

            // StartEpoch and EndEpoch are cast to int before they are mapped.
            x = GetYPos((int)item.StartEpoch, zp2);

            y = GetYPos((int)item.EndEpoch, zp1);

            // A zone whose start and end land on the same x would have zero width, so its end is
            // pushed half a bar right; with ItemWidth 10 and x 200, y becomes 205.
            if (x == y)
            {
                y = x + ItemWidth / 2f;
            }

            // When the flag is set, the end x becomes the right axis client width whatever
            // EndEpoch is, which also overrides the half-bar widening above.
            if (inDisplayHalted)
            {
                y = graphInstContainer["__YAXISR0__"].RecClientArea.Width;
            }

            // x2 and y2 are vertical positions of High and Low on the "__YAXISR0__" axis.
            x2 = GetYPos(item.High, "__YAXISR0__");

            y2 = GetYPos(item.Low, "__YAXISR0__");

        }

        /// <summary>
        /// Public entry point that paints the TZI plus supply and demand overlays. It returns at
        /// once unless the product type is EQT, takes the first graphInstContainer key starting
        /// with Constants.TziPlus, and needs that entry to be a TZICandleMarkerPlus with non-null
        /// Plotters. DrawSifoCircuitZones runs when any of the SIFO, halted or circuit flags is on,
        /// and DrawNormalZones runs when IsShowNormal is on; both can run in one call.
        /// </summary>
        public void AdvanceIndicatorTZIPlusSupDem(Graphics dc)
        {
            try
            {
                if (StockLegend.Determine_Product_Type(product) != EnumProductTypes.EQT)
                {
                    return;
                }
                // FirstOrDefault yields null when no key matches, and that null is then used as
                // the lookup key.
                string tziPlusName = graphInstContainer.Keys.FirstOrDefault(b => b.StartsWith(Constants.TziPlus));
                // An entry that is not an IStudy throws InvalidCastException here, which the
                // catches below log.
                IStudy tziPlusIndicator = (IStudy)graphInstContainer[tziPlusName];
                if (tziPlusIndicator != null)
                {
                    if (tziPlusIndicator.Plotters != null)
                    {
                        // The as-cast yields null for other study types, in which case nothing is
                        // drawn.
                        TZICandleMarkerPlus tziPlus = tziPlusIndicator as TZICandleMarkerPlus;
                        if (tziPlus != null)
                        {
                            bool isShowSIFO = (bool)tziPlus.PropertyValue[PropertyConstants.IsShowSIFO];
                            bool isShowHalted = (bool)tziPlus.PropertyValue[PropertyConstants.IsShowHalted];
                            bool isShowGriddedData = (bool)tziPlus.PropertyValue[PropertyConstants.IsShowGriddedData];
                            bool isShowCircuit = (bool)tziPlus.PropertyValue[PropertyConstants.IsShowCircuit];
                            bool isShowNormal = (bool)tziPlus.PropertyValue[PropertyConstants.IsShowNormal];

                            if (isShowSIFO || isShowHalted || isShowCircuit)
                            {
                                DrawSifoCircuitZones(dc, tziPlus);
                            }

                            if(isShowNormal)
                            {
                                DrawNormalZones(dc, tziPlus);
                            }
                        }
                    }
                }
            }
            catch(ArgumentNullException ex)
            {
                // Every catch logs the method name followed by the full exception text, so the
                // specific catches and the general one produce the same form of entry.
                GeneralEvents.Reference.OnLog(this, "AdvanceIndicatorTZIPlusSupDem" + ex.ToString());
            }
            catch (FormatException ex)
            {
                GeneralEvents.Reference.OnLog(this, "AdvanceIndicatorTZIPlusSupDem" + ex.ToString());
            }
            catch (InvalidCastException ex)
            {
                GeneralEvents.Reference.OnLog(this, "AdvanceIndicatorTZIPlusSupDem" + ex.ToString());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLog(this, "AdvanceIndicatorTZIPlusSupDem" + ex.ToString());
            }
        }

        /// <summary>
        /// Draws each retracement line of the TZI plus study as horizontal level lines with text
        /// labels. For each line it maps the endpoint dates and prices to screen space and styles
        /// the shared pens aql and aqe from the line's colour, dash type and thickness. Then, for
        /// each level in RetacementFibSeries that has a price in hRTLinePrices, it draws a line
        /// from the leftmost endpoint to ItemWidth * Divider and a label above it. Processing stops
        /// at the first line that cannot be placed, so later lines are not drawn in that paint.
        /// </summary>
        private void DrawNormalZones(Graphics dc, TZICandleMarkerPlus tziPlus)
        {
            string studyName;
            try
            {
                foreach (var line in tziPlus.RetracementChartLines)
                {
                    studyName = "__YAXISR0__";
                    if (studyName.Trim().Length == 0)
                    {
                        break;
                    }
                    // If the axis entry is absent, DrawRetracement is called for the line and
                    // processing still continues with the lookups below.
                    if (!graphInstContainer.ContainsKey(studyName))
                    {
                        DrawRetracement(line, Constants.ToolType.USER_DEFINED_PARALLEL_TOOL);
                    }
                    aqt.Color = line.LineColors;
                    float _start = 0, _end = 0;
                    string strStart = "";
                    string strEnd = "";
                    // DesignText fills strStart and strEnd, which serve as the second GetYPos
                    // argument only on non-intraday charts; intraday charts pass an empty string.
                    DesignText(line, ref strStart, ref strEnd);
                    if (GraphDataType != Constants.GraphDataType.IntraDay)
                    {
                        // Point1X and Point2X are epochs, converted to dates with TzUtil before
                        // being mapped to x.
                        _start = GetYPos(TzUtil.ConvertEpoch2Date(line.Point1X.ToString()), strStart);
                        _end = GetYPos(TzUtil.ConvertEpoch2Date(line.Point2X.ToString()), strEnd);
                    }
                    else
                    {
                        _start = GetYPos(TzUtil.ConvertEpoch2Date(line.Point1X.ToString()), string.Empty);
                        _end = GetYPos(TzUtil.ConvertEpoch2Date(line.Point2X.ToString()), string.Empty);
                    }

                    // A -99999 result for either endpoint, or a line starting before the first
                    // loaded bar or ending after the last one, ends the whole loop with break
                    // rather than skipping only this line.
                    if (_start == -99999 || _end == -99999)
                    {
                        break;
                    }
                    if (ChartBaseData.Count > 0)
                    {
                        if (ChartBaseData[0].Epoch > line.Point1X) break;
                        if (ChartBaseData[ChartBaseData.Count - 1].Epoch < line.Point2X) break;
                    }

                    // Despite the names, _x1 and _x2 are the vertical positions of Point1Y and
                    // Point2Y.
                    int _x1 = (int)GetYPos(line.Point1Y, studyName); //start y point 
                    int _x2 = (int)GetYPos(line.Point2Y, studyName); //end y point
                    aql.Width = line.Thickness;
                    aql.DashStyle = line.LineType;
                    aql.Color = line.LineColors;
                    aql.Width = line.Thickness;
                    aql.DashStyle = line.LineType;
                    aqe.Color = line.LineColors;
                    aqe.DashStyle = line.LineType;
                    aqe.Width = line.Thickness;

                    // A Dash line type gets an explicit 4-on, 4-off pattern on both pens; other
                    // types keep the pattern their DashStyle gives.
                    if (line.LineType == DashStyle.Dash)
                    {
                        aql.DashPattern = new float[] { 4, 4 };
                        aqe.DashPattern = new float[] { 4, 4 };
                    }

                    aql.Color = line.LineColors;

                    // The origin is whichever endpoint is further left, paired with its own y;
                    // _start 120 and _end 80 give ptStart (80, _x2).
                    Point ptStart = _start <= _end ? new Point((int)_start, _x1) : new Point((int)_end, _x2);
                    GraphDesigner selectedStudy = graphInstContainer[studyName];
                    String _msg;
                    asz.Color = line.LineColors;
                    // Levels absent from hRTLinePrices, and levels whose mapped y is infinite or
                    // NaN, are skipped.
                    foreach (float _price in line.RetacementFibSeries)
                    {
                        string txtToDispaly = string.Empty;
                        if (line.hRTLinePrices.ContainsKey(_price))
                        {
                            float priceYPos = GetYPos(Convert.ToSingle(line.hRTLinePrices[_price]), studyName);

                            if (float.IsInfinity(priceYPos)) continue;
                            if (float.IsNaN(priceYPos)) continue;

                            _msg = line.hRTLinePrices[_price].ToString();
                            // ShowPrice shows the level key _price and ShowPercent shows the
                            // mapped value; both flags give "key : value", and neither gives an
                            // empty label.
                            if (line.ShowPrice && line.ShowPercent)
                            {
                                txtToDispaly = string.Format("{0} : {1}", _price.ToString(), _msg);
                            }
                            else if (line.ShowPrice)
                            {
                                txtToDispaly = _price.ToString();
                            }
                            else if (line.ShowPercent)
                            {
                                txtToDispaly = _msg;
                            }

                            // A level is drawn only when its y lies above ChartBoundsRect.Y and
                            // below Bottom plus Height of the axis study.
                            if (priceYPos < selectedStudy.ChartBoundsRect.Bottom + selectedStudy.ChartBoundsRect.Height && priceYPos > selectedStudy.ChartBoundsRect.Y)
                            {
                                if (ptStart.X < selectedStudy.RecClientArea.Width)
                                {
                                    // The line is skipped when its start already lies past the
                                    // client width.
                                    dc.DrawLine(aql, ptStart.X, priceYPos, ItemWidth * Divider, priceYPos); //HorizontalLine goes from ypos to retrace at the right side
                                }
                                asz.Color = line.LineColors;
                                SizeF stringSize = dc.MeasureString(txtToDispaly, aui); //get the string size of each retratement label

                                // The label is left-aligned at ptStart.X when it fits before
                                // ItemWidth * Divider; otherwise it is right-aligned against that
                                // x, provided the start is still inside ChartBoundsRect. When
                                // ptStart.X is 0 or less, the label is pinned at x 0. For example,
                                // ptStart.X 700 and a label 80 wide with ItemWidth * Divider 750
                                // reach 780, so the label is drawn at 670.
                                if (ptStart.X > 0)
                                {
                                    if (ptStart.X + stringSize.Width < ItemWidth * Divider)
                                    {
                                        dc.DrawString(txtToDispaly, aui, asz, ptStart.X, priceYPos - stringSize.Height); //On the left side of retracement it will print the rrtrace % with the price
                                    }
                                    else
                                    {
                                        if (ptStart.X < selectedStudy.ChartBoundsRect.Right)
                                        {
                                            selectedStudy = graphInstContainer[studyName];
                                            dc.DrawString(txtToDispaly, aui, asz, ItemWidth * Divider - stringSize.Width, priceYPos - stringSize.Height);
                                        }
                                    }
                                }
                                else
                                {
                                    dc.DrawString(txtToDispaly, aui, asz, 0, priceYPos - stringSize.Height);
                                }
                            }
                        }
                    }
                    // IsNewLine is cleared only for lines fully processed; lines not reached
                    // because of a break keep their flag.
                    line.IsNewLine = false;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLog(this, string.Concat("DrawNormalZones", ex.Message, "Debug", ex.StackTrace));
            }
        }

        /// <summary>
        /// Applies the same filtering, drawing and disposal as DrawZones, except that coordinates
        /// come from GetBSEZonePoints, which also receives isShowHalted.
        /// </summary>
        private void DrawBSEZones(Graphics dc, ZoneDetails[] priceZones, bool isShowHalted, bool isShowSIFO, bool isShowCircuit, bool isShowNormal, bool isShowBSE, bool isShowCPM)
        {
            Pen p = null;
            SolidBrush baseBrush = null, txtBrush = null;
            try
            {
                Color cr = ColorsHolder.GetBaseColor();
                baseBrush = new SolidBrush(Color.FromArgb(ColorsHolder.GetAlfaBlue(ColorsHolder.GetBaseColor()), cr));
                txtBrush = new SolidBrush(ColorsHolder.GetGroupColor(ColorsHolder.GetBaseColor()));
                p = new Pen(txtBrush);
                foreach (var item in priceZones)
                {
                    bool isVisible = (isShowCircuit && item.IsCircuitZone && item.IsHalted)
                        || (isShowSIFO && item.IsSIFOZone && item.IsStocksInFNo)
                        || (isShowBSE && item.IsBSEZone)
                        || (isShowNormal && item.IsNormalZone)
                        || (isShowCPM && item.IsCPMZone);
                    if (!isVisible)
                    {
                        continue;
                    }

                    if (item.Symbol.StartsWith("."))
                        cr = ColorsHolder.GetIndexBGClr();
                    else
                    {
                        cr = ColorsHolder.GetBaseColor();
                    }
                    if ((ChartBaseData != null && graphData != null) && (ChartBaseData.Count >= graphData.FromIndex && ChartBaseData.Count >= graphData.ToIndex && ChartBaseData[graphData.FromIndex] != null && ChartBaseData[graphData.ToIndex] != null && item != null))
                    {
                        if ((item.StartEpoch != 0 && item.EndEpoch != 0) && (item.StartEpoch >= ChartBaseData[graphData.FromIndex].Epoch && item.EndEpoch <= ChartBaseData[graphData.ToIndex].Epoch))
                        {
                            float startX, endX, _y, _y2;
                            GetBSEZonePoints(isShowHalted, item, out startX, out endX, out _y, out _y2);

                            // As in DrawZones, zones ending past the right axis client width are
                            // skipped.
                            if (endX > (int)graphInstContainer["__YAXISR0__"].RecClientArea.Width)
                                continue;
                            //start
                            string startVal;
                            float _val = item.High;
                            startVal = _val.ToString();
                            dc.DrawRectangle(p, startX, _y, Math.Abs(startX - endX), Math.Abs(_y - _y2));
                            baseBrush.Color = Color.FromArgb(ColorsHolder.GetAlfaBlue(ColorsHolder.GetBaseColor()), cr);
                            dc.FillRectangle(baseBrush, startX, _y, Math.Abs(startX - endX), Math.Abs(_y - _y2));
                            SizeF strSize = dc.MeasureString(startVal, aqb);
                            dc.DrawString(startVal, aqb, txtBrush, new Point((int)startX, (int)(_y - strSize.Height)));

                            _val = item.Low;
                            startVal = _val.ToString();
                            dc.DrawString(startVal, aqb, txtBrush, new Point((int)startX, (int)(_y2 + 2)));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures here are logged under the DrawBSEZones prefix, and the GDI objects are
                // still disposed in finally.
                GeneralEvents.Reference.OnLog(this, string.Concat("DrawBSEZones", ex.Message, "Debug", ex.StackTrace));
            }
            finally
            {
                if (p != null)
                    p.Dispose();
                if (baseBrush != null)
                    baseBrush.Dispose();
                if (txtBrush != null)
                    txtBrush.Dispose();
            }
        }
    }
}
